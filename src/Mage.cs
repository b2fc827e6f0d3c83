/*
 * A hero that starts with full stats of 30 HP and 50 EP, and sets its walking picture, animation
 * speed and radius before the base graphics load runs.
 */
using MeltaTix;

namespace MeltaTix
{
    class Mage : Hero
    {
        public Mage()
        {
            this.HPMax = 30;
            this.HP = 30;
            this.EPMax = 50;
            this.EP = 50;
        }

        public override void LoadGraphics()
        {
            this.Pic = 2;
            this.AnimationSpeed = 7;
            this.Gfx = this.Walk.Gfx;
            this.Radie = 30;
            this.IsWalking = true;
            base.LoadGraphics();
        }

    }
}
