/*
 * Shows a non-looping blood splash from a 3 by 3 sprite sheet, drawn so it extends out from
 * Position along Angle.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
#endregion
namespace MeltaTix
{
    class Blood : Effect
    {
        public override void LoadGraphics()
        {
            Size = 0.7f;
            Frame = 1;

            Gfx = Storage.TexBlood;
            Pic = 3;
            AnimationSpeed = 22;
 
            // Each frame is a third of the texture in each direction. Frame 1 gives column 1 of
            // row 0.
            Height = Gfx.Height / Pic;
            Width = Gfx.Width / Pic;


            IsAnimated = true;

            DrawRectangle = new Rectangle((Frame % Pic) * Width, (Frame / Pic) * Height, Width, Height);

            base.LoadGraphics();

            // Set after base.LoadGraphics so this value is the one that stays.
            this.IsLooping = false;
        }
        public override void Draw(SpriteBatch spritebatch, Vector2 DrawOffset, float Zoom)
        {
            if (Gfx != null)
            {
                // The origin sits at the bottom centre, 10 pixels up, turned a quarter past Angle.
                // World position maps to screen by subtracting DrawOffset, scaling by Zoom and
                // centring.
                spritebatch.Draw(
                       Gfx,
                       (Position - DrawOffset) * Zoom + MainGame.ScreenSize / 2,
                       DrawRectangle,
                       ObjectColor,
                       Angle + (float)Math.PI/2,
                       new Vector2(DrawRectangle.Width / 2, DrawRectangle.Height - 10),
                       Size * Zoom,
                       SpriteEffects.None,
                       0);
            }
        }
    }
}
