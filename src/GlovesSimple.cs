/*
 * Defines the weakest glove armor piece. The constructor sets the gloves slot, 1 armor and 1 magic
 * armor, a gold value of 16 and display text, and LoadGraphics assigns its icon texture.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MeltaTix
{
    class GlovesSimple : Armor
    {
        public GlovesSimple()
            : base()
        {
            ArmorType = ArmorTypes.Gloves;

            AddedArmor = 1;
            MagicArmor = 1;

            GoldValue = 16;
            Name = "Simple Gloves";
            Description = "A basic shirt. Not much of an armor."; 
        }
        public override void LoadGraphics()
        {
            IconGfx = Storage.TexIconGlovesSimple;
        }
    }
}
