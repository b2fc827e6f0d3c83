/*
 * Checks for a downloadable patch, downloads it behind a progress bar and runs it. The constructor
 * starts a thread that asks the server for the file, sets FindPatch, and uses the reported length
 * as the bar's maximum. The first Update starts a download thread that saves the file in a temp
 * folder under local application data and writes the working directory to a text file beside it.
 * That thread then launches the saved program and exits with code 1. current is shared between the
 * download thread and the bar, which reads it every frame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using System.Threading;
using System.Net;
using System.IO;
using System.Diagnostics;

namespace MeltaTix
{
    class PatchScreen
    {
        string url;
        DownloadBar DownloadBar = new DownloadBar();
        /// <summary>
        /// max starts at 100 and becomes the reported content length, so the bar shows current out
        /// of the file size.
        /// </summary>
        int max = 100;
        /// <summary>
        /// A value of -1 means no download has started. Update sets current to 0 before starting
        /// the thread, so the download starts only once.
        /// </summary>
        int current = -1;
        
        string SaveLocation = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "/Temp/EOL" + "/Patch.exe";
        string SaveLocationtext = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "/Temp/EOL" + "/Patch.txt";
        public bool FindPatch = false;
        public PatchScreen()
        {
            new Thread(new ThreadStart(CheckIFNewPatchIsAvaible)).Start();
        }
        public void Load(ContentManager Content)
        {
            DownloadBar.Position = MainGame.ScreenSize / 2;
            DownloadBar.LoadGraphics(Content, 50, 700);
        }
        public void Update(GameTime gameTime)
        {
            DownloadBar.Update(current, max);
            if (current == -1)
            {
                current = 0;
                new Thread(new ThreadStart(StartDownloading)).Start();
            }
        }
        public void Draw(SpriteBatch spriteBatch, SpriteFont font)
        {
            DownloadBar.Draw(spriteBatch, font);
        }
        public void CheckIFNewPatchIsAvaible()
        {
            // The EOL_PATCH_URL environment variable, when set, replaces the built-in patch
            // address.
            url = Environment.GetEnvironmentVariable("EOL_PATCH_URL") ?? "http://patches.example/MeltaTixPatcher1.05.exe";
            Uri uri = new Uri(url);
            WebRequest myRequest = WebRequest.Create(uri);
            try
            {
               
                WebResponse myResponse = myRequest.GetResponse();
                // A zero or unknown content length leaves FindPatch false, and any exception sets
                // it to false.
                if (myResponse.ContentLength > 0)
                {
                    FindPatch = true;
                    max = (int)myResponse.ContentLength;
                }
                myResponse.Close();
              
            }
            catch 
            {
                FindPatch = false;
            }
        }
        void StartDownloading()
        {
            if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "/Temp/EOL"))
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "/Temp/EOL");
            using (WebClient download = new WebClient())
            using (Stream stream = download.OpenRead(new Uri(url)))
            {
                using (Stream file = new FileStream(SaveLocation, FileMode.Create, FileAccess.Write))
                {
                    int k;
                    // The buffer is sized to the whole expected length, so one Read can return all
                    // of it; with the default max of 100, the download reads at most 100 bytes at
                    // a time.
                    byte[] buffer = new byte[max];
                    while ((k = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        file.Write(buffer, 0, k);
                        // current counts the bytes written, so it equals max once the whole
                        // reported length has arrived.
                        current += k;
                    }
                    file.Close();
                }
                // The text file records the game's working directory next to the saved program.
                StreamWriter sw = new StreamWriter(SaveLocationtext);
                sw.WriteLine(Directory.GetCurrentDirectory());
                sw.Close();
                stream.Close();
            }
             // UseShellExecute hands the saved file to the operating system to open, and the game
             // exits right after starting it.
             Process.Start(new ProcessStartInfo(SaveLocation) { UseShellExecute = true });
             System.Environment.Exit(1);
        }
    }
}
