/*
 * Draws a progress bar whose fill width scales a current value to the pixel width given at load,
 * with a "value / max" caption centered over it. LoadGraphics must run after Position is set and
 * before Update or Draw, since it fixes Max and both rectangles around Position and loads the
 * textures.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace MeltaTix
{
    class DownloadBar:Object
    {
        public Texture2D GfxBackround;
        public Rectangle Box;
        public Rectangle BackroundBox;
        public int Max;
        public int Value = 100;
        
        String DataTransfer = "";

        public DownloadBar()
        {
            ObjectColor.B = 50;
            ObjectColor.R = 50;
        }
        public void LoadGraphics(ContentManager Content, int height, int width)
        {
            Max = width;
            Box = new Rectangle((int)Position.X - width / 2, (int)Position.Y - height / 2, width, height);
            // The background rectangle is 3 pixels larger than the fill on every side.
            BackroundBox = new Rectangle((int)Position.X - width / 2 - 3, (int)Position.Y - height / 2 - 3, width + 6, height + 6);
            Gfx = Content.Load<Texture2D>(@"Icons\Bar");
            GfxBackround = Content.Load<Texture2D>(@"Icons\BarBackround");
        }
        public virtual void Update(int Value, int MaxValue)
        {
            // Double math keeps the fraction: Update(30, 120) with Max 200 gives 0.25 * 200 = 50
            // pixels, and the cast truncates any remainder.
            this.Value = (int)(((double)Value / (double)MaxValue)*Max);

            Box.Width = this.Value;
            DataTransfer = Value + "  /  " + MaxValue;
        }
        public void Draw(SpriteBatch spriteBatch, SpriteFont font)
        {
            spriteBatch.Draw(GfxBackround, BackroundBox, Color.White);
            spriteBatch.Draw(Gfx, Box, ObjectColor);
            spriteBatch.DrawString(font, DataTransfer, new Vector2(Box.X + BackroundBox.Width / 2, Box.Y + Box.Height / 2) - font.MeasureString(DataTransfer) / 2, Color.White);
        }
    }
}
