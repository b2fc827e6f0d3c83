/*
 * Holds the settings-screen controls and applies settings to the graphics device. Load builds the
 * controls beside a block of labels, and Update and Draw forward to each one. UpdateOptions passes
 * this box to DataHandler.LoadOptions and then applies full screen, vertical sync and sound volume
 * from the controls.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
#endregion

namespace MeltaTix
{
    class OptionBox
    {
        /// <summary>
        /// Labels are separated by blank lines. The controls are placed 75 pixels apart vertically
        /// (-125, -50, 25, 100, 175 from centre) in the order of these labels.
        /// </summary>
        string Info = "Full Screen:\n\nVertical Sync:\n\nShow FPS:\n\nSound Effect Volume:\n\nScreen Resolution:";

        public YesNoBox FullScreen;
        public YesNoBox VerticalFramerate;
        public YesNoBox ShowFps;
        public TrackBar SoundEffectVolume;
        public DropDownBox ScreenResolutionBox;

        public void Load(ContentManager Content)
        {
            SoundEffectVolume = new TrackBar(MainGame.ScreenSize / 2 + new Vector2(200, 100), 200, 100);

            FullScreen = new YesNoBox { Position = MainGame.ScreenSize / 2 + new Vector2(200, -125) };
            VerticalFramerate = new YesNoBox { Position = MainGame.ScreenSize / 2 + new Vector2(200, -50) };
            ShowFps = new YesNoBox { Position = MainGame.ScreenSize / 2 + new Vector2(200, 25) };
            ScreenResolutionBox = new DropDownBox { Position = MainGame.ScreenSize / 2 + new Vector2(200, 175) };

            FullScreen.LoadGraphics();
            VerticalFramerate.LoadGraphics();
            ShowFps.LoadGraphics();
            ScreenResolutionBox.LoadGraphics();
        }

        public void Update(GameTime gameTime, PlayerInput Input)
        {
            FullScreen.Update(gameTime, Input);
            VerticalFramerate.Update(gameTime, Input);
            ShowFps.Update(gameTime, Input);
            SoundEffectVolume.Update(gameTime, Input);
            ScreenResolutionBox.Update(gameTime, Input);
        }

        public void Draw(SpriteBatch spriteBatch, SpriteFont font)
        {
            spriteBatch.DrawString(font, Info, MainGame.ScreenSize / 2 - new Vector2(300, 150), Color.White);

            FullScreen.Draw(spriteBatch);
            VerticalFramerate.Draw(spriteBatch);
            ShowFps.Draw(spriteBatch);
            SoundEffectVolume.Draw(spriteBatch);

            // Drawn last, so it is painted over the other controls.
            ScreenResolutionBox.Draw(spriteBatch, font);
        }

        public void UpdateOptions(GraphicsDeviceManager graphics, GraphicsDevice GraphicDevice, bool ShowFps)
        {

            // DataHandler.LoadOptions runs first, so the values read below are whatever it leaves
            // in the controls.
            DataHandler.LoadOptions(this, graphics);
            graphics.IsFullScreen = FullScreen.value;
            graphics.SynchronizeWithVerticalRetrace = VerticalFramerate.value;
            // ApplyChanges comes before the viewport is read, so ScreenBounds reflects the new
            // mode.
            graphics.ApplyChanges();
            MainGame.ScreenBounds = GraphicDevice.Viewport;
            ShowFps = this.ShowFps.value;
            // The track bar value is divided by 100, so 75 becomes 0.75.
            Storage.SoundEffectVolume = SoundEffectVolume.Current / 100f;

        }
    }
}
