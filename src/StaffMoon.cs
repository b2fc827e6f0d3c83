/*
 * Defines the Moon Staff weapon. The constructor sets its staff type, damage, attack speed, range
 * and gold value, and LoadGraphics binds its walk, attack and block animations and its icon from
 * Storage.
 */
using System.Linq;
using MeltaTix;

namespace MeltaTix
{
    class StaffMoon : Weapon
    {

        public StaffMoon()
        {
            IsAnimated = true;
            WeaponType = WeaponTypes.Staff;
            Damage = 20;
            AttackSpeed = 18;
            AttackRange = 45;
            GoldValue = 400;
            Name = "Moon Staff";
            Description = "This Staff was used by the old wizard of knowledge. It's said that this staff was created by moondust, collected from all of Lorien";
        }

        public override void LoadGraphics()
        {
            Walk = new Animation(Storage.TexWalkStaffMoon, 2, 0, true);
            Use = new Animation(Storage.TexAttackStaffMoon, 4, 0, false);
            Block = new Animation(Storage.TexBlockStaffMoon, 2, 0, false);
            IconGfx = Storage.TexIconStaffMoon;
        }
    }
}
