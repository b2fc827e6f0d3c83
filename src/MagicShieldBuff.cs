/*
 * A looping shield effect that follows the hero on each update. It ends once Duration reaches
 * zero, and this Update never decreases Duration itself.
 */
namespace MeltaTix
{
    class MagicShieldBuff : Buff
    {
        public int Max = 0;
        public MagicShieldBuff()
            : base()
        {
            Size = .3f;
            buffType = BuffType.EOT;
            LoadGraphics();
        }

        public override void LoadGraphics()
        {
            Gfx = Storage.TexMagicShield;

        }

        public override void Update(Hero hero)
        {
            Position = hero.Position;

            if (Duration <= 0)
                HasEnded = true;
        }

    }
}
