/*
 * An Item subclass that adds nothing; its LoadGraphics only defers to the base Item version.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MeltaTix
{
    class ItemBottle : Item
    {
        public override void LoadGraphics()
        {
            base.LoadGraphics();
        }
    }
}
