/*
 * A half-size fire spell light, tinted orange at alpha 100 after the base light setup.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
namespace MeltaTix
{
    class SpellFire : EffektLight 
    {
        public SpellFire()
            :base()
        {
            ObjectColor = new Color(255, 97, 0, 100);
            Size = 0.5f;
        }
    }
}
