/*
 * Base for timed effects that play a square sprite sheet. LoadGraphics chooses looping from
 * buffType before the base loading runs, and UpdateDrawRectangle advances the frames. The Update
 * overloads count Duration down for a hero or an enemy. HasEnded is the shared end flag, set when
 * Duration runs out or when a non-looping animation finishes.
 */
using System;

namespace MeltaTix
{
    class Buff : AnimatedObject
    {
        public enum BuffType
        {
            EOT,
            Instant,
        }
        public BuffType buffType = BuffType.Instant;
        public int Duration = 0;
        public bool HasEnded = false;
        public Buff()
            : base()
        {

        }

        public override void LoadGraphics()
        {
            //make the animation loop according to the buff type
            switch (buffType)
            {
                case BuffType.EOT: IsLooping = true; break;
                case BuffType.Instant: IsLooping = false; break;
            }
            base.LoadGraphics();
        }

        public override void UpdateDrawRectangle()
        {
            Frame++;
            // The sheet is Pic by Pic frames. With Pic 4, frame 5 sits at column 5 % 4 = 1 and row
            // 5 / 4 = 1, and frame 16 is past the last one, so looping buffs restart at 0 while
            // instant ones stop and end.
            if (Frame >= Pic * Pic)
            {
                if (IsLooping)
                {
                    Frame = 0;
                }
                else
                {
                    //break the animation thread
                    IsAlive = false;
                    HasEnded = true;
                }
            }
            DrawRectangle = new Microsoft.Xna.Framework.Rectangle((Frame % Pic) * Width
                    , (Frame / Pic) * Height
                    , Width
                    , Height);
        }

        public virtual void Update(Hero hero)
        {
            // Ends on the update that drops Duration below zero, so a buff with Duration 2 ends on
            // its third update.
            Duration--;
            if (Duration < 0)
            {
                HasEnded = true;
            }
        }

        public virtual void Update(Enemy enemy)
        {
            Duration--;
            if (Duration < 0)
            {
                HasEnded = true;
            }
        }
        public virtual void End()
        {
            if (PlayAnimation != null && PlayAnimation.IsAlive)
            {
                IsAlive = false;
            }
        }


    }
}
