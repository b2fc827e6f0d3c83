/*
 * Body armor with half the iron values, 6 armor and 6 magic armor for 90 gold; LoadGraphics points
 * its icon at the leather armor texture.
 */
namespace MeltaTix
{
    class ArmorLeather : Armor
    {
        public ArmorLeather()
        {
            ArmorType = Armor.ArmorTypes.Armor;
            AddedArmor = 6f;
            MagicArmor = 6f;
            GoldValue = 90;
            Name = "Leather Armor";
            Description = "A leather armor that protects the body well without slowing you down.";
        }
        public override void LoadGraphics()
        {
            IconGfx = Storage.TexIconArmorLeather;
        }
    }
}
