#!/usr/bin/env bash
# Installs the Debian packages the build, the content builder, the game and its tests need (run as root).
set -euo pipefail
export DEBIAN_FRONTEND=noninteractive
apt-get update -qq
apt-get install -y -qq libsdl2-2.0-0 libopenal-dev libfreeimage-dev fonts-dejavu-core ffmpeg \
    xvfb xauth libgl1-mesa-dri xdotool xdg-utils python3 >/dev/null
# the MonoGame content builder runs its audio tools under these names
ln -sf "$(command -v ffmpeg)" /usr/local/bin/mgcb-ffmpeg
ln -sf "$(command -v ffprobe)" /usr/local/bin/mgcb-ffprobe
dotnet tool restore
