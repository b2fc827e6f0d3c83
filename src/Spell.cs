/*
 * Spells the hero casts, with an energy cost derived from the hero's magic stats, and a
 * name-to-instance lookup used by shops. Use is called while casting and EndSpell when casting
 * stops. One-shot spells pay their cost in EndSpell, while TargetHold spells such as
 * SpellFrostShards pay per shot inside Use.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Audio;

namespace MeltaTix
{
    class Spell : AnimatedObject
    {
        public SpellTypes SpellType;
        public Texture2D IconGfx;
        public int GoldValue;
        public float MagicEffect, MagicConsume;
        public string Name, Description;
        public bool Hold = false;
        public float EnergyCost(Hero hero)
        {
            // Cost grows with magic damage and falls with magic control: consume 0.5, damage 20
            // and control 10 give 10/(2+3) = 2.
            return (MagicConsume * hero.getTotalMagicDamage() / (hero.getTotalMagicControl() / 5f + 3));
        }

        public virtual void Use(GameTime gameTime, List<Shot> AllShots, List<AOE> AllAOE, Hero Caster)
        {

            // Once the next cost would reach or exceed EP, the caster is put into Recharge.
            if (EnergyCost(Caster) >= Caster.EP)
                Caster.CurrentState = Character.State.Recharge;
        }

        public virtual void EndSpell(Hero hero)
        {
            hero.CurrentState = Character.State.Recharge;
            if (SpellType != SpellTypes.TargetHold)
                lock (hero) hero.EP -= EnergyCost(hero);
        }
        public static Spell GetSpell(string SpellName)
        {
            if (SpellName == "MeltaTix.SpellFireBall")
                return new SpellFireBall();
            if (SpellName == "MeltaTix.SpellFrostShards")
                return new SpellFrostShards();
            if (SpellName == "MeltaTix.SpellCure")
                return new SpellCure();
            if (SpellName == "MeltaTix.SpellMagicShield")
                return new SpellMagicShield();
            return null;
        }
        public enum SpellTypes
        {
            Target,
            Global,
            TargetHold,
        }
    }

    class SpellFrostShards : Spell
    {
        float Time = 70;
        public SpellFrostShards()
        {
            SpellType = SpellTypes.TargetHold;
            IconGfx = Storage.Content.Load<Texture2D>("Icons\\IconFrostShards");
            GoldValue = 150;
            MagicEffect = 0.5f;
            MagicConsume = 0.5f;
            Name = "Iceshards";
            Description = "Shots a large number of Iceshards towards the enemies";
            Hold = false;
        }

        public override void Use(GameTime gameTime, List<Shot> AllShots, List<AOE> AllAOE, Hero Caster)
        {
            // Time starts at 70, so the first shard flies after about 30 ms and each later one
            // after more than 100 ms; the frame that fires adds no time.
            if (Time > 100)
            {
                var shard = new IceShard();
                shard.Position = Caster.MagicLight.Position;
                shard.MagicPower = MagicEffect * Caster.getTotalMagicDamage();
                // Random spread of -0.3 to 0.3 radians in 0.1 steps.
                shard.Angle = Caster.Angle + (float)Storage.random.Next(-3, 4) / 10;
                AllShots.Add(shard);
                Time = 0;
                lock (Caster) Caster.EP -= EnergyCost(Caster);
                base.Use(gameTime, AllShots, AllAOE, Caster);
            }
            else
            {
                Time += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            }
        }

        public override void EndSpell(Hero hero)
        {
            // MagicLight is marked dying before the shared Recharge switch; no further energy is
            // deducted here, because this spell is TargetHold.
            hero.MagicLight.Dying = true;
            base.EndSpell(hero);
        }
    }
}
