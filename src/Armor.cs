/*
 * Armor is an Item whose constructor fixes ItemType to Armor; subclasses set the slot kind and the
 * bonus values it gives.
 */
namespace MeltaTix
{
    class Armor : Item
    {
        public enum ArmorTypes { Boots, Armor, Gloves }

        public ArmorTypes ArmorType;
        public float AddedArmor, MagicArmor;
        public float MeleeDamage, RangedDamage, MovementSpeed, CriticalChance;
        public float Stamina, MagicDamage, MagicControl;

        public Armor()
        {
            ItemType = ItemTypes.Armor;
        }
    }
}
