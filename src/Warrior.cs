/*
 * A hero starting with 50 health and 30 energy. LoadGraphics takes its texture from the Walk
 * animation, so Walk must be set first, and it sets sprite values before calling the base.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
#endregion
namespace MeltaTix
{
    class Warrior : Hero
    {
        
        public Warrior()
            : base()
        {
            HPMax = 50;
            HP = 50;

            EPMax = 30;
            EP = 30;


        }
        
        public override void LoadGraphics()
        {
            Pic = 2;
            AnimationSpeed = 7;
            Gfx = Walk.Gfx;
            Radie = 30;
            IsWalking = true;
            
            base.LoadGraphics();
        }

        
    }
}
