/*
 * Drives a slime enemy through a state machine in Update. Nothing hops it toward its target in
 * pulses. Charge winds up in place. Attack lunges forward. Recharge pauses, and Damage hands over
 * to Recharge. Grow is a phase angle that feeds a sine to scale Size, and JumpedDistance serves as
 * a jump-length counter in Attack and a millisecond timer in Recharge. After the state step, the
 * slime turns toward its target or spawn point and is moved every frame, alive or dead.
 * DamageCharacter interrupts a lunge and knocks the slime back.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace MeltaTix
{
    class EnemySlime : Enemy
    {
        /// <summary>
        /// Base speed that MovementSpeed is recomputed from each frame. At 0, the slime never moves
        /// under its own speed.
        /// </summary>
        public float StandardMovementSpeed;

        /// <summary>
        /// Phase in radians. It wraps at 2π in Nothing and Charge and keeps climbing in Attack and
        /// Recharge.
        /// </summary>
        public double Grow = 0;
        public float JumpDistance = 70;
        /// <summary>
        /// Counts distance during Attack and elapsed milliseconds during Recharge.
        /// </summary>
        private float JumpedDistance = 0;


        public EnemySlime()
            : base()
        {
            DamageFrame = 100;
        }

        public override void Update(GameTime gameTime, List<Enemy> AllEnemies, List<Shot> AllShots, List<ObjectTile> AllTiles, List<Ally> Allies)
        {
            if (IsAlive)
            {
                switch (CurrentState)
                {

                    case State.Nothing:
                        IsWalking = true;

                        // At 7 rad/s, one pulse takes 2π/7 ≈ 0.9 s.
                        Grow += gameTime.ElapsedGameTime.TotalSeconds * 7;

                        if (Grow > MathHelper.TwoPi)
                        {
                            Grow -= MathHelper.TwoPi;
                            // Each time the phase wraps, the slime gets one forward push of three
                            // times its current speed, giving a hop per pulse.
                            Update(gameTime, Position);
                            Direction += Push(Angle, MovementSpeed * 3);
                        }
                        if (Target != null)
                            if (CheckDistanceAndAngle(this, Target.Position, (int)JumpDistance + (int)Radie, MathHelper.PiOver4))
                            {
                                CurrentState = State.Charge;
                                IsWalking = false;
                            }
                        Size = (float)(1f + Math.Sin(Grow) / 8);
                        // Speed pulses with size. Size ranges from 0.875 to 1.125, so speed ranges
                        // from about 0.29 to 0.375 times the base speed.
                        MovementSpeed = StandardMovementSpeed * Size / 3;
                        break;
                    case State.Charge:
                        // The slower rate of 4 rad/s gives a wind-up of about 2π/4 ≈ 1.6 s while
                        // standing still.
                        Grow += gameTime.ElapsedGameTime.TotalSeconds * 4;

                        if (Grow > MathHelper.TwoPi)
                        {
                            Grow -= MathHelper.TwoPi;

                            CurrentState = State.Attack;
                            IsWalking = true;
                            JumpedDistance = 0f;
                            // Direction is replaced rather than added to, so the lunge starts from
                            // a clean knock-back push along the facing angle.
                            Direction = Push(Angle, MeleeKnockBack);
                        }

                        Size = (float)(1f + Math.Sin(Grow) / 8);
                        MovementSpeed = 0f;
                        break;
                    case State.Attack:
                        // The slime swells with Size = 1 + sin(Grow)/2 until Grow*Size reaches
                        // 1.5. Grow starts near 0, so this stops around Grow ≈ 1.05, where Size ≈
                        // 1.43.
                        if (Grow * Size < 1.5f)
                        {
                            Grow += gameTime.ElapsedGameTime.TotalSeconds * 4;
                            Size = (float)(1f + Math.Sin(Grow) / 2);
                        }

                        // With the default JumpDistance of 70, the lunge ends after more than 91
                        // units travelled.
                        if (JumpedDistance > JumpDistance * 1.3f)
                        {
                            CurrentState = State.Recharge;
                            IsWalking = false;
                            JumpedDistance = 0f;
                        }
                        MovementSpeed = StandardMovementSpeed * 1.5f;
                        // Distance is speed times elapsed milliseconds, so it matches the units of
                        // MovementSpeed.
                        JumpedDistance += MovementSpeed * (float)gameTime.ElapsedGameTime.TotalMilliseconds;

                        // Contact means the two centres are within the sum of both radii plus one.
                        if (Vector2.Distance(Position, Target.Position) <= Radie + Target.Radie + 1)
                        {
                            // The check runs from the target's side. The attack counts as blocked
                            // only if the target is blocking and the slime lies within its π/2
                            // angle check.
                            if (Target.CurrentState == State.Block && CheckDistanceAndAngle(Target, Position, (int)Radie * 2 + (int)Target.Radie, MathHelper.PiOver2))
                            {
                                DamageSound.Play();
                                // On a block, only the slime bounces back along the reverse of its
                                // facing, and the target takes nothing.
                                Direction = Push(Angle - (float)Math.PI, MeleeKnockBack);
                            }
                            else
                            {
                                //Damage...
                                if (Storage.random.Next(0, 100) < CriticalChance)
                                    Target.DamageCharacter(Damage * 2, MagicDamage, (float)Math.Atan2(Target.Position.Y - Position.Y, Target.Position.X - Position.X));
                                else
                                    Target.DamageCharacter(Damage, MagicDamage, (float)Math.Atan2(Target.Position.Y - Position.Y, Target.Position.X - Position.X));

                                // The target is pushed along the slime's facing while the slime
                                // recoils the opposite way. A critical hit doubles only the
                                // physical damage.
                                Target.Direction += Target.Push(Angle, MeleeKnockBack);
                                Direction = Push(Angle - (float)Math.PI, MeleeKnockBack);
                            }
                            // Any contact, blocked or not, ends the lunge.
                            CurrentState = State.Recharge;
                        }

                        break;
                    case State.Recharge:
                        // Adds elapsed milliseconds, counting on from whatever value
                        // JumpedDistance held on entry. With an AttackSpeed of 20, the pause lasts
                        // until the count passes 500.
                        JumpedDistance += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                        if (JumpedDistance > 10000 / AttackSpeed)
                        {
                            CurrentState = State.Nothing;
                            IsWalking = true;

                        }

                        // Shrinks back from the lunge size. Size = 1 + sin(Grow)/2 falls once Grow
                        // passes π/2 and reaches 1 at π.
                        if (Size > 1f)
                        {
                            Grow += gameTime.ElapsedGameTime.TotalSeconds * 4;
                            Size = (float)(1f + Math.Sin(Grow) / 2);
                        }

                        MovementSpeed = 0f;

                        break;
                    case State.Damage:
                        // Whether or not the counter passes twice JumpDistance, this state
                        // switches to Recharge in the same frame. The branch only additionally
                        // stops walking and resets the counter.
                        if (JumpedDistance > JumpDistance * 2f)
                        {
                            CurrentState = State.Recharge;
                            IsWalking = false;
                            JumpedDistance = 0f;
                        }
                        CurrentState = State.Recharge;

                        break;
                    default:
                        break;
                }
                if (Target != null)
                {
                    // Turn rate scales with frame time: TurnAngleSpeed radians per millisecond
                    // toward the target, or toward SpawnPoint when there is none.
                    Angle = CalculateAngle(Position, Target.Position, Angle, TurnAngleSpeed * (float)gameTime.ElapsedGameTime.TotalMilliseconds);
                }
                else
                {
                    Angle = CalculateAngle(Position, SpawnPoint, Angle,  TurnAngleSpeed * (float)gameTime.ElapsedGameTime.TotalMilliseconds);
                }
            }
            else
            {
                IsWalking = false;
                // Fades out at 0.3 per millisecond, so an Opacity of 255 reaches zero in about 850
                // ms. Alpha stays 0 while the colour channels darken.
                Opacity -= 0.3f * gameTime.ElapsedGameTime.TotalMilliseconds;
                ObjectColor = new Color((byte)Opacity, (byte)Opacity, (byte)Opacity, (byte)0);
                
            }

            // Movement runs every frame, even after death, and the health bar is kept at the
            // slime's position.
            Position = MoveCharacter(gameTime, Angle, AllEnemies, AllTiles, Allies);
            Health.Position = Position;
        }
        public override void DamageCharacter(float Damage, float MagicDamage, float angle)
        {
            base.DamageCharacter(Damage, MagicDamage, angle);

            if (CurrentState == State.Attack)
            {
                // A hit during a lunge plays DeathSound, pushes the slime backward and cancels the
                // attack into Recharge.
                DeathSound.Play();
                Direction = Push(Angle - (float)Math.PI, MeleeKnockBack);
                CurrentState = State.Recharge;
                
            }
        }        
    }
}
