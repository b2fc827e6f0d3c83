/*
 * Holds one sprite sheet and its frame layout. The sheet is treated as a Pic by Pic grid, so each
 * frame is the sheet's size divided by Pic in both directions.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
namespace MeltaTix
{
    class Animation
    {
        public Texture2D Gfx;
        public int Pic;
        public int AnimationSpeed;
        public int Height;
        public int Width;
        public bool IsAnimated = true;
        public bool IsLooping = true;
        public Animation(Texture2D Gfx, int Pic, int AnimationSpeed, bool IsLooping)
        {
            this.IsLooping = IsLooping;
            this.Gfx = Gfx;
            this.Pic = Pic;
            this.AnimationSpeed = AnimationSpeed;
            // A Pic of 1 marks a single-frame sheet. With a 256 by 128 sheet and a Pic of 2, each
            // frame is 128 by 64 pixels, using integer division.
            if (Pic == 1)
            {
                IsAnimated = false;
            }
            Height = Gfx.Height / Pic;
            Width = Gfx.Width / Pic;
        }
    }
}
