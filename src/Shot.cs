/*
 * Base projectile. It carries physical and magic power, a speed and a side, and moves in a
 * straight line along Angle by Speed units per elapsed millisecond. Use and End are empty virtual
 * hooks for subclasses.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace MeltaTix
{
    class Shot : AnimatedObject
    {
        public float Power;
        public float MagicPower;
        public float Speed;
        public bool IsFriendly;
        public Vector2 StartPos;
        public Shot()
        {
            IsAlive = true;
            // The Object constructor has already set Position to zero, so StartPos starts at (0,
            // 0) unless it is assigned later.
            StartPos = Position;
        }

        public virtual void Update(GameTime gameTime)
        {
            // For example, Speed 0.2 over a 16 ms frame moves the shot 3.2 units along its angle.
            Position += (new Vector2((float)Math.Cos(Angle), (float)Math.Sin(Angle)) * Speed) * (float)gameTime.ElapsedGameTime.TotalMilliseconds;
        }

        public virtual void Use(Character Target,List<AOE> AllAOE,List<Item> AllItems)
        { 

        }

        public virtual void End()
        { 
            

        }

        
    }
}
