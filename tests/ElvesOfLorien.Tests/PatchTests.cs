/*
 * Tests the main menu's patch check against a local HTTP server started from a bash script, and
 * against a loopback port where nothing listens. Each test points the process-wide EOL_PATCH_URL
 * variable at its port before MenuPlay.Menu builds a menu, then restores the earlier value in
 * finally so other tests in the shared "Game" collection see it unchanged. The server test waits
 * until the port accepts connections and compares the length the PatchScreen read with the served
 * file's size. It then steps the menu once so the offer appears, and clicks No.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using MeltaTix;
using Xunit;

namespace ElvesOfLorien.Tests
{
    [Collection("Game")]
    public class PatchTests
    {
        readonly MainGame game;
        readonly PlayerInput input = new PlayerInput();
        public PatchTests(GameFixture fixture) { game = fixture.Game; }

        /// <summary>
        /// Binding port 0 lets the OS pick an unused loopback port; the listener is stopped at
        /// once, so the number is free at that moment but not held.
        /// </summary>
        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        // The repository's stubs/patch-server.sh, above the output folder or else above this source file.
        static string Script([CallerFilePath] string source = "")
        {
            // The test output folder is tried first, then the folder CallerFilePath recorded for
            // this source file at compile time; each is walked up to its root and the first match
            // wins.
            foreach (string start in new[] { AppContext.BaseDirectory, Path.GetDirectoryName(source) })
                for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                    if (File.Exists(Path.Combine(d.FullName, "stubs/patch-server.sh"))) return Path.Combine(d.FullName, "stubs/patch-server.sh");
            throw new FileNotFoundException("stubs/patch-server.sh");
        }

        static bool Listening(int port)
        {
            // A completed TCP connect means the server is up; the client is disposed straight
            // away, and a refused connect surfaces as SocketException.
            try { using (new TcpClient("127.0.0.1", port)) return true; }
            catch (SocketException) { return false; }
        }

        static MainMenu MenuWithPatchFrom(MainGame game, int port)
        {
            // Set before the menu is built, which is the order both tests depend on.
            Environment.SetEnvironmentVariable("EOL_PATCH_URL", "http://127.0.0.1:" + port + "/MeltaTixPatcher1.05.exe");
            return MenuPlay.Menu(game);
        }

        [Fact]
        public void TheMainMenuOffersThePatchOfTheServerWithItsLengthAndCancelDismissesIt()
        {
            int port = FreePort();
            // The script receives the chosen port as its only argument.
            Process server = Process.Start(new ProcessStartInfo("bash", new[] { Script(), port.ToString() }));
            string url = Environment.GetEnvironmentVariable("EOL_PATCH_URL");
            string served = null;
            try
            {
                Assert.True(MenuPlay.Until(() => Listening(port)));
                // The served folder is taken as the server process's working directory, read from
                // its /proc symlink; finally deletes that folder.
                served = new DirectoryInfo("/proc/" + server.Id + "/cwd").LinkTarget;
                MainMenu menu = MenuWithPatchFrom(game, port);
                PatchScreen patch = Play.Field<PatchScreen>(menu, "patchScreen");
                // FindPatch is polled because the check runs off the test thread.
                Assert.True(MenuPlay.Until(() => patch.FindPatch));
                Assert.Equal(new FileInfo(Path.Combine(served, "MeltaTixPatcher1.05.exe")).Length, Play.Field<int>(patch, "max"));

                // One update with the pointer at 0,0 turns the found patch into the offer checkbox
                // and clears FindPatch.
                Play.Step(input, 0, 0);
                menu.Update(Play.Time, input);
                CheckBox offer = Play.Field<CheckBox>(menu, "Checkbox");
                Assert.Contains("Patch", offer.text);
                Assert.False(patch.FindPatch);
                Play.Click(input, offer.No.Position, () => menu.Update(Play.Time, input));
                Assert.Null(offer.text);
                Assert.Equal(MainMenu.MenuState.Main, menu.State);
            }
            finally
            {
                // Kill(true) ends the whole process tree, not just bash.
                server.Kill(true);
                server.WaitForExit();
                if (served != null) Directory.Delete(served, true);
                Environment.SetEnvironmentVariable("EOL_PATCH_URL", url);
            }
        }

        [Fact]
        public void WithoutAServerNothingIsOffered()
        {
            string url = Environment.GetEnvironmentVariable("EOL_PATCH_URL");
            try
            {
                // FreePort gives a port with no listener, so the connection is refused.
                MainMenu menu = MenuWithPatchFrom(game, FreePort());
                PatchScreen patch = Play.Field<PatchScreen>(menu, "patchScreen");
                patch.CheckIFNewPatchIsAvaible(); // what its thread runs: the refused connection is caught
                Assert.False(patch.FindPatch);
                // With no length read, max keeps the value 100.
                Assert.Equal(100, Play.Field<int>(patch, "max"));
                Play.Step(input, 0, 0);
                menu.Update(Play.Time, input);
                Assert.Null(Play.Field<CheckBox>(menu, "Checkbox").text);
            }
            finally { Environment.SetEnvironmentVariable("EOL_PATCH_URL", url); }
        }
    }
}
