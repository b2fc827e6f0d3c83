/*
 * Defines the rapid bow, a bow-type weapon that holds one item per stack. LoadGraphics builds its
 * animations and picks its icon and projectile texture from Storage.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
namespace MeltaTix
{
    class BowRapid : Weapon
    {
        public BowRapid()
        {
            IsAnimated = true;
            WeaponType = WeaponTypes.Bow;
            Damage = 10;
            AttackSpeed =18;
            GoldValue =250;
            Name = "Rapid Bow";
            Description ="A very handy bow. Fires very fast and deal much damage.";
            MaxStack = 1;
            Stack = 1;
        }
        public override void LoadGraphics()
        {
            Walk = new Animation(Storage.TexWalkBowRapid, 2, 0, true);
            Use = new Animation(Storage.TexAttackBowRapid, 4, 0, false);
            Block = new Animation(Storage.TexBlockBowRapid,2,0,false);
            // Besides the usual animations, the bow also gets the arrow texture as GfxShot, which
            // the axe, daggers and stick do not set.
            GfxShot = Storage.TexArrowShot;
            IconGfx = Storage.TexIconBowRapid;
        }
    }
}
