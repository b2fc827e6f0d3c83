#!/usr/bin/env bash
# Stand-in patch server: the game's own patch host cannot be had here. It serves one patch
# file over HTTP on 127.0.0.1 with python3's http.server (in 16 KB pieces, paced like a real
# download so the game's download bar can be seen counting). Start the game with
#   EOL_PATCH_URL=http://127.0.0.1:<port>/MeltaTixPatcher1.05.exe
# and the main menu offers the patch. Usage: bash stubs/patch-server.sh [port] (default 8765)
set -e
port=${1:-8765}
dir=$(mktemp -d)
{ printf '#!/bin/sh\necho "Elves of Lorien patch 1.05"\n'; head -c 1000000 /dev/zero | tr '\0' '#'; } > "$dir/MeltaTixPatcher1.05.exe"
cd "$dir" && exec python3 - "$port" <<'PY'
import http.server, shutil, sys, time
class Handler(http.server.SimpleHTTPRequestHandler):
    def copyfile(self, source, outputfile):
        while chunk := source.read(16384):
            outputfile.write(chunk)
            time.sleep(0.03)
http.server.ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
PY
