/*
 * Defines four boot armor tiers that differ only in data. Each constructor sets the Boots slot,
 * equal physical and magic armor, a gold price, a name and a description, and each LoadGraphics
 * points the icon at a texture already held by Storage.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MeltaTix
{
    class BootsSimple : Armor
    {
        public BootsSimple()
        {
            // AddedArmor and MagicArmor stay equal in every tier; across the four classes they
            // rise 1.5, 4, 8, 14 while GoldValue rises 35, 60, 110, 200.
            ArmorType = Armor.ArmorTypes.Boots;
            AddedArmor = 1.5f;
            MagicArmor = 1.5f;
            GoldValue = 35;
            Name = "Simple Boots";
            Description = "A basic pair of boots. Not much of an armor.";
        }
        /// <summary>
        /// Reads whatever Storage holds when called, so it should run only after Storage's textures
        /// are loaded.
        /// </summary>
        public override void LoadGraphics()
        {
            IconGfx = Storage.TexIconBootsSimple;
        }
    }
    class BootsLeather : Armor
    {
        public BootsLeather()
        {
            ArmorType = Armor.ArmorTypes.Boots;
            AddedArmor = 4f;
            MagicArmor = 4f;
            GoldValue = 60;
            Name = "Leather Boots";
            Description = "Leather Boots is a nice, common peice of armor. The most used armor in all of Lorien!";
        }
        public override void LoadGraphics()
        {
            IconGfx = Storage.TexIconBootsLeather;
        }
    }
    class BootsIron : Armor
    {
        public BootsIron()
        {
            ArmorType = Armor.ArmorTypes.Boots;
            AddedArmor = 8f;
            MagicArmor = 8f;
            GoldValue = 110;
            Name = "Iron Boots";
            Description = "Good Boots with much protection. However, it slows you down.";
        }
        public override void LoadGraphics()
        {
            IconGfx = Storage.TexIconBootsIron;
        }
    }
    class BootsPlate : Armor
    {
        public BootsPlate()
        {
            ArmorType = Armor.ArmorTypes.Boots;
            AddedArmor = 14f;
            MagicArmor = 14f;
            GoldValue = 200;
            Name = "Plate Boots";
            Description = "The finest piece of Boots you can find. Rumors say that this armor is from a distant land called Albion";
        }
        public override void LoadGraphics()
        {
            IconGfx = Storage.TexIconBootsPlate;
        }
    }
}
