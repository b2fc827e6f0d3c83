/*
 * An expanding ring effect that grows and fades each frame and removes itself once it is three
 * times its radius wide.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace MeltaTix
{
    class MagicExplode : AOE
    {
        /// <summary>
        /// Colour channels are kept as floats so the per-frame fading can accumulate fractions that
        /// a byte would drop.
        /// </summary>
        protected float a = 0;
        protected float b = 0;
        protected float r = 0;
        protected float g = 0;

        public MagicExplode() {
            this.Radie = 50;
            this.ObjectColor = new Color(70, 140, 255, 255);
            this.a = 255;
            this.r = 70;
            this.g = 140;
            this.b = 255;
        }

        public override void LoadGraphics() {
            Gfx = Storage.TexMagicCircle;
            Size = 0.01f;
            IsAnimated = false;
            this.a = ObjectColor.A;
            this.r = ObjectColor.R;
            this.g = ObjectColor.G;
            this.b = ObjectColor.B;
        }

        public override void Update(GameTime gameTime) {
            // Growth is 0.002 scale per millisecond and fading uses 0.993 to the power of elapsed
            // milliseconds, so a 16 ms frame keeps about 89% of each channel and one second leaves
            // under 0.1%.
            Size += 0.002f * (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            a*= (float)Math.Pow(0.993, gameTime.ElapsedGameTime.TotalMilliseconds);
            r *= (float)Math.Pow(0.993, gameTime.ElapsedGameTime.TotalMilliseconds);
            g *= (float)Math.Pow(0.993, gameTime.ElapsedGameTime.TotalMilliseconds);
            b *= (float)Math.Pow(0.993, gameTime.ElapsedGameTime.TotalMilliseconds);

            ObjectColor.A = (byte)a;
            ObjectColor.R = (byte)r;
            ObjectColor.G = (byte)g;
            ObjectColor.B = (byte)b;
            if (Size * Gfx.Width > Radie * 3) IsAlive = false;
        }
    }
}
