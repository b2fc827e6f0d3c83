/*
 * Defines the Elven Bow weapon. The constructor sets its bow type, damage, speed, range and price,
 * and LoadGraphics binds its animations, shot texture and icon from Storage.
 */
using MeltaTix;

namespace MeltaTix
{
    class BowElven : Weapon
    {

        public BowElven()
        {
            IsAnimated = true;
            WeaponType = WeaponTypes.Bow;
            Damage = 20;
            AttackSpeed = 18;
            AttackRange = 45;
            GoldValue = 400;
            Name = "Elven Bow";
            Description = "This bow was made by the Elves. It's an honor to use this weapon in battle";
        }

        public override void LoadGraphics()
        {
            Walk = new Animation(Storage.TexWalkBowElven, 2, 0, true);
            Use = new Animation(Storage.TexAttackBowElven, 4, 0, false);
            Block = new Animation(Storage.TexBlockBowElven, 2, 0, false);
            // This bow also sets GfxShot to the arrow shot texture.
            GfxShot = Storage.TexArrowShot;
            IconGfx = Storage.TexIconBowElven;
        }
    }
}
