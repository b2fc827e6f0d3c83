/*
 * A slow, translucent purple enemy shot. When it is used, it creates a MagicExplode area effect at
 * its own position, copying its color, power, magic power and side, and adds that effect to the
 * given list.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MeltaTix
{
    class MagicMissile : ShotWithTail
    {
        public MagicMissile()
        {
            // Pic 1 makes AnimatedObject.Draw fall back to drawing the whole texture.
            Pic = 1;
            Speed = 0.2f;
            IsFriendly = false;
            Radie = 10;
            ObjectColor = new Color(170,30,170,50);
        }

        public override void Use(Character Target, List<AOE> AllAOE, List<Item> AllItems)
        {
            AOE explode = new MagicExplode();
            // The color is copied before LoadGraphics so the explosion can take it into account
            // when it loads.
            explode.ObjectColor = ObjectColor;
            explode.LoadGraphics();
            explode.Position = Position;
            explode.Power = Power;
            explode.MagicPower = MagicPower;
            explode.IsFriendly = IsFriendly;

            AllAOE.Add(explode);
        }
    }
}
