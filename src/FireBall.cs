/*
 * Implements the fireball: casting turns the caster's magic light into a missile, and on impact
 * the missile spawns an explosion area that damages characters. SpellFireBall.Use hands the light
 * to FireBallMissile, which recolours it and builds a tail. The missile's Use creates a
 * FireBallExplotion sized from that light and pushes the hit target. AOE is the shared base for
 * such areas: it plays its sheet once and then dies.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Security.Cryptography;

namespace MeltaTix
{
    class SpellFireBall : Spell
    {
        public SpellFireBall()
            : base()
        {
            SpellType = SpellTypes.Target;
            IconGfx = Storage.Content.Load<Texture2D>("Icons\\IconSpellFireBall");
            GoldValue = 150;
            MagicEffect = 3;
            MagicConsume = 2.5f;
            Name = "Fireball";
            Description = "A Fireball that explode on inpact, The Size of the explosion increases with the spellcasters Intelligence.";
            Hold = false;
        }

        public override void Use(GameTime gameTime, List<Shot> AllShots, List<AOE> AllAOE, Hero Caster)
        {
            //shoot
            FireBallMissile f = new FireBallMissile();
            Storage.SoundFireBall.Play(Storage.SoundEffectVolume, 0f, 0f);

            f.Position = Caster.MagicLight.Position;
            // Power scales with the caster, so with total magic damage 10 this gives (int)(3 * 10)
            // = 30.
            f.MagicPower = (int)(MagicEffect * Caster.getTotalMagicDamage());

            f.Angle = Caster.Angle;
            f.LightEffect = Caster.MagicLight;
            // LightEffect must be set before LoadGraphics, which recolours it and builds the tail.
            f.LoadGraphics();
            // The light now belongs to the missile, so each cast needs a new light on the caster.
            Caster.MagicLight = null;
            AllShots.Add(f);
        }
    }
    class FireBallMissile : ShotWithTail
    {
        public FireBallMissile()
            : base()
        {
            Pic = 1;
            Speed = .23f;
            IsFriendly = true;
            Radie = 10;
        }

        public override void LoadGraphics()
        {
            LightEffect.ObjectColor = new Color(255, 97, 0, 100);
            LightEffect.Tail.Clear();
            // Builds a 15-segment tail whose sizes grow along it. With light Size 1.6, segment 0
            // is 0.2 and segment 14 is 14 * 0.1 + 0.2 = 1.6.
            for (int i = 0; i < 15; i++)
            {
                LightEffect.Tail.Add(new Object()
                {
                    ObjectColor = LightEffect.ObjectColor,
                    Position = Position,
                    Angle = Storage.random.Next(-10, 10),
                    Gfx = LightEffect.Gfx,
                    Radie = LightEffect.Radie,
                    Size = (i * (LightEffect.Size / 16)) + .2f
                });
            }
        }

        public override void Use(Character Target, List<AOE> AllAOE, List<Item> AllItems)
        {
            AOE A = new FireBallExplotion();
            A.Position = Position;
            A.Power = Power;
            A.MagicPower = MagicPower;
            A.IsFriendly = IsFriendly;
            // The explosion is 2.2 times the light's size, so a bigger light gives a bigger blast.
            A.Size = (LightEffect.Size * 2.2f);
            A.LoadGraphics();
            AllAOE.Add(A);
            Storage.SoundExplosion.Play(Storage.SoundEffectVolume, .03f, 0);
            // Target is null when the missile hits nothing, and then there is only the explosion
            // with no push.
            if (Target != null)
                Target.Direction -= Target.Push((float)Math.Atan2(Position.Y - Target.Position.Y, Position.X - Target.Position.X), Speed * 2);
        }
    }
    class AOE : AnimatedObject
    {
        public Animation Trigger;
        public float Power;
        public float MagicPower;
        public bool IsFriendly;
        public AOE()
            : base()
        { }

        public virtual void Update(GameTime gameTime)
        { }

        public virtual void Use(Character Target)
        {
            // Deals both physical and magic power, with the angle taken from the target toward the
            // area's centre.
            Target.DamageCharacter(Power, MagicPower, (float)Math.Atan2(Position.Y - Target.Position.Y, Position.X - Target.Position.X));
        }

        public override void UpdateDrawRectangle()
        {
            Frame++;
            // Unlike Buff, an area never loops: it dies once all Pic * Pic frames have played.
            if (Frame >= Pic * Pic)
                IsAlive = false;
            DrawRectangle = new Rectangle((Frame % Pic) * Width
                    , (Frame / Pic) * Height
                    , Width
                    , Height);
        }
    }
    class FireBallExplotion : AOE
    {
        public FireBallExplotion()
            : base()
        {
            Radie = 50;
            Trigger = new Animation(Storage.TexExplotion, 4, 50, false);
            ChangeAnimation(Trigger, 0);
            // Radie is computed from the Size and graphic held at construction, so a Size assigned
            // later by the caller does not change it.
            Radie = (Size * Gfx.Width / 2) / Pic;
        }

        public override void Use(Character Target)
        {
            base.Use(Target);
        }
    }
}
