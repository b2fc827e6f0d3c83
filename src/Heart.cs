/*
 * A pickup worth 5 gold that pulses in size while it updates and, when used, adds a new HeartBuff
 * to the target hero's buff list.
 */
using System;
using Microsoft.Xna.Framework;

namespace MeltaTix
{
    class Heart : Item
    {
        private float Pulse = 0;
        public Heart() : base()
        {
            this.GoldValue = 5;
        }
        public override void LoadGraphics()
        {

            this.IconGfx = this.Gfx = Storage.TexIconHeart;
        }

        public override void Update(GameTime gametime)
        {
            base.Update(gametime);
            Pulse += 0.005F * (float)gametime.ElapsedGameTime.TotalMilliseconds;
            // Pulse grows by 5 per second of game time, so Size swings between 0.5 − 1/15 and 0.5
            // + 1/15, roughly 0.433 to 0.567.
            this.Size = 0.5F + (float)Math.Sin(Pulse) / 15;
        }

        public override void UseItem(Hero Target)
        {
            base.UseItem(Target);
            HeartBuff Heal = new HeartBuff();
            lock (this)
            {
                Target.AllBuffs.Add(Heal);
            }
        }

    }
}
