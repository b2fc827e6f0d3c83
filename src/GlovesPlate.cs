/*
 * Defines a plate glove armor piece, the most protective and costliest of these gloves. The
 * constructor sets the gloves slot, 10 armor and 10 magic armor, a gold value of 220 and display
 * text, and LoadGraphics assigns its icon texture.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MeltaTix
{
    class GlovesPlate : Armor
    {
        public GlovesPlate()
            : base()
        {
            ArmorType = ArmorTypes.Gloves; 
            AddedArmor = 10;
            MagicArmor = 10;

            GoldValue = 220;
            Name = "Plate Gauntlets";
            Description = "The finest piece of Gauntlets you can find. Rumors say that this armor is from a distant land called Albion";
        }
        public override void LoadGraphics()
        {
            IconGfx = Storage.TexIconGlovesPlate;
        }
    }
}
