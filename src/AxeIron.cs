/*
 * Defines the iron axe. The constructor fixes its stats and shop value, and LoadGraphics builds
 * its animations from the textures in Storage, which must already be loaded.
 */
using Microsoft.Xna.Framework;
namespace MeltaTix
{
    class AxeIron :Weapon 
    {
        public AxeIron()
        {
            IsAnimated = true;
            WeaponType = WeaponTypes.Axe;
            Damage = 11;
            AttackSpeed = 14;
            AttackRange = 37;
            GoldValue = 200;
            Name = "Iron Axe";
            Description = "An axe totally made out of iron. Good damage but slow.";
        }
        public override void LoadGraphics()
        {
            // Walking and blocking use two by two frame grids and attacking uses a four by four
            // grid; only the walk animation loops.
            Walk = new Animation(Storage.TexWalkAxeIron,2,0,true);
            Use = new Animation(Storage.TexAttackAxeIron, 4, 0, false);
            Block = new Animation(Storage.TexBlockAxeIron, 2, 0, false);
            IconGfx = Storage.TexIconAxeIron;
        }
    }
}
