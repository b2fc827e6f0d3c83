/*
 * Defines an iron glove armor piece. The constructor sets the gloves slot, 6 armor and 6 magic
 * armor, a gold value of 100 and display text, and LoadGraphics assigns its icon texture.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MeltaTix
{
    class GlovesIron : Armor
    {
        public GlovesIron()
            : base()
        {
            ArmorType = ArmorTypes.Gloves;

            AddedArmor = 6;
            MagicArmor = 6;

            GoldValue = 100;
            Name = "Iron Gauntlets";
            Description = "Good Gauntlets with much protection. However, it slows you down.";
        }
        public override void LoadGraphics()
        {
            IconGfx = Storage.TexIconGlovesIron;
        }
    }
}
