/*
 * Plays a sprite-sheet animation on its own thread. LoadGraphics cuts Gfx into a Pic-by-Pic grid
 * of frames and starts a thread running Animate, which moves Frame forward and rebuilds
 * DrawRectangle AnimationSpeed times per second until IsAlive is cleared. Draw uses DrawRectangle
 * to cut the current frame out of Gfx. ChangeAnimation can swap in another sheet while that thread
 * keeps running, so Frame, DrawRectangle and the flags are read and written from both threads. Gfx
 * and Pic must be set before LoadGraphics.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using System.Threading;

namespace MeltaTix
{
    class AnimatedObject : Object
    {
        public int Height;
        public int Width;

        public int Pic;
        public int AnimationSpeed;
        public int Frame;

        public bool IsLooping;
        public bool IsAnimated;
        public bool IsAlive = true;
        public Thread PlayAnimation;

        public Rectangle DrawRectangle;

        public AnimatedObject()
        {}

        public virtual void LoadGraphics()
        {
            PlayAnimation = new Thread(Animate);
            IsAnimated = true;
            IsAlive = true;
            IsLooping = true;
            // The sheet is Pic columns by Pic rows. For example, a 256x256 texture with Pic 4
            // gives 64x64 frames. These are integer divisions, so Pic 0 throws.
            Height = Gfx.Height / Pic;
            Width = Gfx.Width / Pic;
            PlayAnimation.Start();
        }

        public void Animate()
        {
            Frame = 0;
            while (IsAlive)
            {
                if (IsAnimated)
                {
                    UpdateDrawRectangle();
                }
                // The sleep time sets the frame rate. For example, AnimationSpeed 20 sleeps 50 ms,
                // giving 20 frames per second. AnimationSpeed 0 throws, and any value above 1000
                // sleeps 0 ms.
                Thread.Sleep(1000 / AnimationSpeed);
            }
        }
         
        public virtual void UpdateDrawRectangle()
        {
            Frame++;
            // There are Pic*Pic frames in all. With Pic 4 they run from 0 to 15. A non-looping
            // animation stays on frame 15 and stops advancing.
            if (Frame >= Pic * Pic)
            {
                if (IsLooping)
                {
                    Frame = 0;
                }
                else
                {
                    Frame = Pic * Pic - 1;
                    IsAnimated = false;
                }
            }
            // Frame % Pic picks the column and Frame / Pic picks the row. For example, frame 6
            // with Pic 4 and 64-pixel frames gives column 2 and row 1, so the rectangle starts at
            // (128, 64).
            DrawRectangle = new Rectangle((Frame % Pic) * Width, (Frame / Pic) * Height, Width, Height);
        }

        public override void Draw(SpriteBatch spritebatch, Vector2 DrawOffset, float Zoom)
        {
            // A single-frame sheet (Pic 1 or less) is drawn whole by the base class, so
            // DrawRectangle is not needed for it.
            if (Gfx != null && Pic>1)
                spritebatch.Draw(Gfx, (Position - DrawOffset) * Zoom + MainGame.ScreenSize / 2, DrawRectangle, ObjectColor, Angle + (float)(Math.PI / 2), new Vector2(DrawRectangle.Width / 2, DrawRectangle.Height / 2), Size*Zoom, SpriteEffects.None, Layer);
            else
                base.Draw(spritebatch,DrawOffset,Zoom);
        }


        public virtual void SuspendAnimation()
        {
            // Animate's loop ends after its current sleep, and that ends the thread.
            IsAlive = false;
        }


        public void ChangeAnimation(Animation NewAnimation, int AddedAttackSpeed = 0)
        {
            Gfx           = NewAnimation.Gfx;
            Pic           = NewAnimation.Pic;
            // AddedAttackSpeed adds frames per second, so the new animation plays faster.
            AnimationSpeed= NewAnimation.AnimationSpeed+AddedAttackSpeed;
            Height        = NewAnimation.Height;
            Width         = NewAnimation.Width;

            IsAnimated    = NewAnimation.IsAnimated;
            IsLooping     = NewAnimation.IsLooping;
            // This keeps Frame inside a smaller new sheet. For example, frame 10 followed by a
            // switch to Pic 3 (9 frames) starts again at 0.
            if (Frame >= Pic * Pic) Frame = 0;
            DrawRectangle = new Rectangle((Frame % Pic) * Width, (Frame / Pic) * Height, Width, Height);
        }

        

    }
}
