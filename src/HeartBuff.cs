/*
 * A buff applied over time, with a duration of 20, that adds 0.2 HP on each update and caps HP at
 * HPMax.
 */
namespace MeltaTix
{
    class HeartBuff : Buff
    {
        public HeartBuff()
        {
            this.Duration = 20;
            this.buffType = BuffType.EOT;
        }
        public override void Update(Hero hero)
        {
            hero.HP += 0.2f;
            if (hero.HP > hero.HPMax)
                hero.HP = hero.HPMax;

            base.Update(hero);
        }
    }
}
