/*
 * Defines a friendly arrow shot. Its Use either damages and shoves the character it hit, or, when
 * it hit nothing, drops a one-item ItemArrow stack at its own position with its graphic.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace MeltaTix
{
    class Arrow : Shot
    {
        public Arrow()
        {
            Pic = 1;
            Speed = 0.7f;
            IsFriendly = true;
            Radie = 10;
        }

        public override void Use(Character Target, List<AOE> AllAOE, List<Item> AllItems)
        {
            if (Target != null)
            {
                Target.DamageCharacter(Power,MagicPower, Angle);
                // The push uses half the shot speed: 0.35 for the default 0.7.
                Target.Direction += Target.Push(Angle, Speed / 2);
                Target.Arrows++;
            }
            else
            {
                Item item = new ItemArrow();
                item.LoadGraphics();
                item.Position = Position;
                item.Angle = Angle;
                item.IconGfx = item.Gfx = Gfx;
                item.Stack = 1;
                // Angle plus pi sends the dropped arrow back, opposite to its flight.
                item.Direction = Push(Angle + (float)Math.PI, Speed);
                AllItems.Add(item);
            }
        }
    }
}
