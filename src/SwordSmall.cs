/*
 * Stats of the basic sword are set on construction. LoadGraphics separately assigns the walk,
 * one-shot attack and block animations and the icon from preloaded textures, and it must run
 * before they are used.
 */
namespace MeltaTix
{
    class SwordSmall : Weapon
    {
        public SwordSmall()
        {
            IsAnimated = true;
            WeaponType = WeaponTypes.Sword;
            Damage = 7;
            AttackSpeed = 18;
            AttackRange = 40;

            GoldValue = 160;

            Name = "Small Sword";
            Description = "This is a basic Sword, used by the the solders of the King";
        }

        public override void LoadGraphics()
        {
            Walk = new Animation(Storage.TexWalkSwordSmall, 2, 0, true);
            Use = new Animation(Storage.TexAttackSwordSmall, 4, 0, false);
            Block = new Animation(Storage.TexBlockSwordSmall, 2, 0, false);
            IconGfx = Storage.TexIconSwordSmall;
        }
    }
}
