/*
 * Defines the small daggers, a knives-type weapon with 4 damage, 22 attack speed and 29 range.
 * Their walking and blocking animations use two by two grids and their attack uses a four by four
 * grid.
 */
namespace MeltaTix
{
    class KnivesSmall : Weapon
    {
        public KnivesSmall()
        {
            IsAnimated = true;
            WeaponType = WeaponTypes.Knives ;
            Damage = 4;
            AttackSpeed =22;
            AttackRange = 29;
            GoldValue = 70;
            Name = "Small Daggers";
            Description = "This knives are simple but very stable and light. Short range but good attack speed";
        }
        public override void LoadGraphics()
        {
            Walk = new Animation(Storage.TexWalkKnivesSmall, 2, 0, true);
            Use = new Animation(Storage.TexAttackKnivesSmall, 4, 0, false);
            Block = new Animation(Storage.TexBlockKnivesSmall, 2, 0, false);
            IconGfx = Storage.TexIconKnivesSmall;
        }
    }
}
