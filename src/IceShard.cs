/*
 * A friendly frost projectile. On use it damages and pushes the target it hit, and it spawns an
 * ice splinter effect at its own position whether or not it hit.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace MeltaTix
{
    class IceShard : Shot
    {
        public IceShard()
        {
            Pic = 1;
            Speed = 0.6f;
            IsFriendly = true;
            Radie = 10;
            Gfx = Storage.TexIceShard;
        }

        public override void Use(Character Target, List<AOE> AllAOE, List<Item> AllItems)
        {
            if (Target != null)
            {
                Target.DamageCharacter(Power, MagicPower, Angle);
                // Knockback is Speed/6, which is 0.1 for this shard.
                Target.Direction += Target.Push(Angle, Speed/6);
            }

            var effect = new IceSplitterEffect();
            effect.LoadGraphics();
            effect.Position = Position;
            GameOn.AllEffects.Add(effect);
        }
    }
}
