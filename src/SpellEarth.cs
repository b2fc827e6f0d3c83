/*
 * A half-size earth spell light, tinted dark brown at alpha 100 after the base light setup.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
namespace MeltaTix
{
    class SpellEarth : EffektLight 
    {
        public SpellEarth()
            :base()
        {
            ObjectColor = new Color(75, 46, 0, 100);
            Size =0.5f;
        }
  
    }
}
