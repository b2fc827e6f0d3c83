/*
 * A half-size, semi-transparent blue EffektLight. The colour is set before LoadGraphics copies it
 * into the trail.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
#endregion
namespace MeltaTix
{
    class SpellWater: EffektLight
    {
        public SpellWater()
            : base()
        {
           ObjectColor = new Color (5, 97, 168, 100);
            Size = 0.5f;
        }
    }
}
