/*
 * Defines the Master Sword weapon. The constructor sets its sword type, damage, attack speed,
 * range and gold value, and LoadGraphics binds its walk, attack and block animations and its icon
 * from Storage.
 */
using MeltaTix;

namespace MeltaTix
{
    class SwordMaster : Weapon
    {

        public SwordMaster()
        {
            IsAnimated = true;
            WeaponType = WeaponTypes.Sword;
            Damage = 20;
            AttackSpeed = 18;
            AttackRange = 45;
            GoldValue = 400;
            Name = "Master Sword";
            Description = "The Legendary Sword of Time! It's said that it was used to save the world long ago...";
        }

        public override void LoadGraphics()
        {
            Walk = new Animation(Storage.TexWalkSwordMaster, 2, 0, true);
            Use = new Animation(Storage.TexAttackSwordMaster, 4, 0, false);
            Block = new Animation(Storage.TexBlockSwordMaster, 2, 0, false);
            IconGfx = Storage.TexIconSwordMaster;
        }
    }
}
