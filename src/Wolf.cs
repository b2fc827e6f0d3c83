/*
 * Defines the wolf enemy. LoadGraphics sets its combat stats and animations and starts it walking.
 * UpdateDrawRectangle advances the animation frame on each call and moves the wolf between states.
 * Dropp picks its loot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
namespace MeltaTix
{
    class Wolf : Beast 
    {
        public override void LoadGraphics()
        {
            MeleeKnockBack = 0.2f;
            Experiance = 32;
            AttackSpeed = 15;
            StandardMovementSpeed = 0.09f;
            // Animation speed follows movement speed: 0.09 * 130 = 11.7, which truncates to 11.
            AnimationSpeed = (int)(StandardMovementSpeed * 130);
            TurnAngleSpeed = 0.004f;
            DamageFrame = 11;
            Angle = 0;
            Damage = 13;
            Armor = 6;
            MagicArmor = 4;
            HPMax = 15;
            Radie = 30;
            Sight = 400;
            AttackRange = 30;
            // HP is set after HPMax so the wolf starts at full health.
            HP = HPMax;
            Walk = new Animation(Storage.TexEnemyWolfWalk, 3, AnimationSpeed, true);
            Attack = new Animation(Storage.TexEnemyWolfAttack, 3, AttackSpeed, true);
            Charge = new Animation(Storage.TexEnemyWolfCharge, 2, 14, false);
            DeathSound = Storage.ZombieDeath;
            DamageSound = Storage.SoundStrikeFlesh;
            ChangeAnimation(Walk, 0);
            base.LoadGraphics();
        }
        public override void UpdateDrawRectangle()
        {

            // Frame advances before the state checks, so the attack switches to Damage on the call
            // where Frame reaches DamageFrame 11.
            Frame++;
            switch (CurrentState)
            {
                case State.Attack:
                    if (Frame == DamageFrame)
                    {
                        CurrentState = State.Damage;
                    }
                    break;
                case State.Recharge:
                    // Recharge runs the frames backwards: together with the increment above, each
                    // call nets -1, and at zero the wolf returns to walking.
                    Frame -= 2;
                    if(Frame <=0)
                    {
                        Frame = 0;
                        CurrentState =  State.Nothing;
                        ChangeAnimation(Walk, 0);
                    }
                    break;
            }
            // A 3 by 3 sheet has 9 frames, numbered 0 to 8, so Frame wraps or ends once it reaches
            // 9.
            if (Frame >= Pic * Pic)
            {
                if (IsLooping)
                {
                    Frame = 0;
                }
                else
                {
                    // Non-looping Charge and Flee animations hold their last frame, while other
                    // non-looping animations end and switch back to walking.
                    if(CurrentState == State.Charge || CurrentState == State.Flee)
                        Frame =Pic * Pic-1;
                    else
                    {
                        Frame = 0;
                        CurrentState = State.Nothing;
                        ChangeAnimation(Walk,0);
                    }
                }
            }
            // On a 3 by 3 sheet, frame 5 is in column 5 % 3 = 2 and row 5 / 3 = 1.
            DrawRectangle = new Rectangle(
                (Frame % Pic) * Width, (Frame / Pic) * Height,
                Width, Height);
            
        }
       public override Item Dropp()
        {
            Random r= new Random();
            // Next(1, 100) returns 1 to 99 because the upper bound is exclusive. Values 1 to 49
            // drop six arrows and 50 to 99 drop gold worth 11 or 12.
            int value = r.Next(1, 100);
            Item i = null;
            if(value <50)
            {
                i = new ItemArrow();
                i.Size = 0.5f ;
                i.Position = Position;
                i.Stack = 6;
            }
            else
            {
                i = new Gold();
                i.Size = 0.5f;
                i.Position = Position;
                i.GoldValue = r.Next(11, 13);
            }
            return i;   
        }
    }
}
