/*
 * Defines a leather glove armor piece. The constructor sets the gloves slot, 3 armor and 3 magic
 * armor, a gold value of 40 and display text, and LoadGraphics assigns its icon texture.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MeltaTix
{
    class GlovesLeather : Armor
    {
        public GlovesLeather()
            : base()
        {
            ArmorType = ArmorTypes.Gloves;
            AddedArmor = 3;
            MagicArmor = 3;

            GoldValue = 40;
            Name = "Leather Gloves";
            Description = "Leather Gloves is a nice, common peice of gloves. The most used armor in all of Lorien!";
        }
        public override void LoadGraphics()
        {
            IconGfx = Storage.TexIconGlovesLeather;
        }
    }
}
