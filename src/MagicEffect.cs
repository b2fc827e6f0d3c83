/*
 * Sets up a one-shot animated magic effect from a shared texture that is split into a grid of
 * frames Pic cells wide.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace MeltaTix
{
    internal class MagicEffect : Effect
    {
        public override void LoadGraphics()
        {
            Size = 1;
            Frame = 1;
            Gfx = Storage.TexMagicEffect;
            Pic = 3;
            AnimationSpeed = 22;
            Height = Gfx.Height / Pic;
            Width = Gfx.Width / Pic;
            IsAnimated = true;
            // With Frame 1 and Pic 3, the source rectangle is column 1, row 0 of the sheet.
            DrawRectangle = new Rectangle(Frame % Pic * Width, (Frame / Pic) * Height, Width, Height);
            base.LoadGraphics();
            // This is set after the base call, so the effect does not loop whatever the base class
            // sets.
            IsLooping = false;
        }

    }
}
