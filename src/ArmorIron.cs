/*
 * Body armor giving 12 armor and 12 magic armor for 170 gold; it switches its icon to the iron
 * armor texture when graphics load.
 */
namespace MeltaTix
{
    class ArmorIron : Armor
    {
        public ArmorIron()
        {
            ArmorType = Armor.ArmorTypes.Armor;
            AddedArmor = 12f;
            MagicArmor = 12f;
            GoldValue = 170;
            Name = "Iron Armor";
            Description = "A heavy armor made of iron. Much protection, but it slows you down.";
        }
        public override void LoadGraphics()
        {
            IconGfx = Storage.TexIconArmorIron;
        }
    }
}
