/*
 * An Item of weapon kind that holds its weapon type, its walk, use and block animations, an attack
 * range and a shot texture; ChangeWeaponAnimation passes 0 as the second argument.
 */
using Microsoft.Xna.Framework.Graphics;

namespace MeltaTix
{
    class Weapon : Item
    {
        public enum WeaponTypes { Bow, Knives, Sword, Axe, Spear, Staff }

        public WeaponTypes WeaponType;
        public Animation Walk, Use, Block;
        public int AttackRange;
        public Texture2D GfxShot;

        public Weapon()
        {
            ItemType = ItemTypes.Weapon;
        }

        public void ChangeWeaponAnimation(Animation NewAnimation)
        {
            ChangeAnimation(NewAnimation, 0);
        }
    }
}
