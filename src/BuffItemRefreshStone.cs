/*
 * A buff applied over time, with a duration of 600, that gives the hero a small fixed amount of HP
 * and EP on every update, keeps both at or below their maxima, and draws a heal-coloured tail.
 */
namespace MeltaTix
{
    class BuffItemRefreshStone : BuffTail
    {
        public BuffItemRefreshStone()
        {
            Duration = 600;
            this.buffType = BuffType.EOT;
        }
        public override void LoadGraphics()
        {
            this.Tail.Speed = 100;
            this.Tail.LoadGraphics(Storage.TexHealBuff);
        }
        public override void Update(Hero hero)
        {
            // 0.033333335 is the float nearest 1/30, so every 30 updates restore one point each of
            // HP and EP.
            hero.HP += 0.033333335f;
            hero.EP += 0.033333335f;

            if (hero.HP > hero.HPMax)
            {
                hero.HP = hero.HPMax;
            }
            if (hero.EP > hero.EPMax)
            {
                hero.EP = hero.EPMax;
            }

            base.Update(hero);
        }
    }
}
