/*
 * Runs a melee enemy as a timed state machine. While it has a target it circles, backs off or
 * leaps away depending on range. After a wait and a random roll it winds up, lunges, strikes on
 * contact, pauses and leaps clear. Update sets MovementSpeed and WalkingAngle for each state and
 * then moves through MoveCharacter, so each state steers only through those two values. ChargeTime
 * serves as the approach timer, the wind-up and the recharge pause, and JumpedDistance measures
 * lunges and leaps. CalculateJumpDirection and DamageCharacter can switch state in the middle of
 * an update, so the order of assignments around them matters.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
#endregion

namespace MeltaTix
{
    class Beast : Enemy
    {
        public Animation Charge;
        public float WalkingAngle;
        /// <summary>
        /// Base speed that each state scales: two thirds when circling or backing off, double in a
        /// lunge and five times in a leap.
        /// </summary>
        public float StandardMovementSpeed;

        /// <summary>
        /// Base range in world units. It sets the three approach bands, the leap length (just over
        /// 130), the lunge length (twice it) and the search radius in CalculateJumpDirection.
        /// </summary>
        public float JumpDistance = 130;
        /// <summary>
        /// Distance covered in the current lunge or leap, grown each frame by speed times elapsed
        /// milliseconds.
        /// </summary>
        float JumpedDistance = 0;
        /// <summary>
        /// Milliseconds counted toward the next timed transition.
        /// </summary>
        double ChargeTime = 0;

        /// <summary>
        /// creates a new Beast
        /// </summary>

        public Beast()
            : base()
        { }

        public override void Update(GameTime gameTime, List<Enemy> AllEnemies, List<Shot> AllShots, List<ObjectTile> AllTiles, List<Ally> Allies)
        {
            if (IsAlive)
            {
                switch (CurrentState)
                {
                    case State.Nothing:
                        IsWalking = true;

                        if (Target != null) //has target
                        {
                            // Speed is restored every frame because the bands below lower it and
                            // the attack states raise it.
                            MovementSpeed = StandardMovementSpeed; //reset Speed
                            
                            // Turns the facing toward the target, at most TurnAngleSpeed per
                            // millisecond, and walks that way. The bands below may replace only
                            // the walking direction, so the beast keeps facing the target.
                            WalkingAngle = Angle = CalculateAngle(Position, Target.Position, Angle, TurnAngleSpeed * (float)gameTime.ElapsedGameTime.TotalMilliseconds);

                            // Bands are tested innermost first. With JumpDistance 130 and combined
                            // radii 50, closer than about 93 leaps away, closer than 154 backs
                            // off, closer than 180 circles, and farther just closes in.
                            if (Vector2.Distance(Position, Target.Position) < (JumpDistance / 3) + Radie + Target.Radie) //check if ToClose and move in the oposite direction
                            {
                                CurrentState = State.Flee;
                                Frame = 0;
                                ChangeAnimation(Charge, 0);

                                // Called after the state is set to Flee because
                                // CalculateJumpDirection switches it to Charge when no direction
                                // is free, so a cornered beast winds up instead of leaping.
                                WalkingAngle = CalculateJumpDirection(AllTiles, AllEnemies);
                            }
                            else if (Vector2.Distance(Position, Target.Position) < (JumpDistance * 0.8f) + Radie + Target.Radie) //chack if to close move slowly away
                            {
                                // Backs straight away from the target at two thirds speed while
                                // still rolling for an attack.
                                MovementSpeed = StandardMovementSpeed / 1.5f;
                                WalkingAngle = CalculateAngle(Target.Position, Position);
                                CheckIfAttack(gameTime);
                            }
                            else if (Vector2.Distance(Position, Target.Position) < JumpDistance + Radie + Target.Radie)
                            {
                                MovementSpeed = StandardMovementSpeed / 1.5f;
                                // Adds a quarter turn to the direction of the target, so the beast
                                // moves sideways around it.
                                WalkingAngle = CalculateAngle(Position, Target.Position) + (float)Math.PI  / 2;

                                CheckIfAttack(gameTime);
                            }
                                                        
                            // The target is dropped only when the beast is beyond Sight from its
                            // spawn point and the target is also beyond Sight from the beast.
                            if (Vector2.Distance(Position, SpawnPoint) > this.Sight && Vector2.Distance(Position, Target.Position) > Sight)
                            {
                                Target = null;
                            }
                        }
                        else //return to Spawnpoint
                        {
                            // Without a target the beast turns and walks back toward SpawnPoint.
                            WalkingAngle = Angle = CalculateAngle(Position, SpawnPoint, Angle, TurnAngleSpeed * (float)gameTime.ElapsedGameTime.TotalMilliseconds);
                        }

                        break;
                    case State.Charge:
                        MovementSpeed = 0;
                        ChargeTime += gameTime.ElapsedGameTime.TotalMilliseconds;

                        // Stands still for 800 ms, then lunges, with JumpedDistance zeroed so the
                        // lunge is measured from here.
                        if(ChargeTime > 800)
                        {
                            CurrentState = State.Attack;
                            ChargeTime = 0;
                            JumpedDistance = 0;

                            Frame = 0;
                            ChangeAnimation(Attack,0);
                        }

                        break;
                    case State.Attack:
                        // Lunges at double speed, steering toward the target at the limited turn
                        // rate.
                        MovementSpeed = StandardMovementSpeed * 2;
                        JumpedDistance += MovementSpeed * (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                        WalkingAngle = CalculateAngle(Position, Target.Position);
                        WalkingAngle = Angle = CalculateAngle(Position, Target.Position, Angle,TurnAngleSpeed * (float)gameTime.ElapsedGameTime.TotalMilliseconds); //turn slower

                        // Point jumped is reached
                        if (JumpedDistance > JumpDistance * 2)
                        {
                            // A lunge that reaches no contact ends after twice JumpDistance (260
                            // by default), and the beast returns to approaching.
                            CurrentState = State.Nothing;

                            Frame = 0;
                            ChangeAnimation(Walk, 0);
                        }

                        // Run within attackrange
                        if (Vector2.Distance(Position, Target.Position) <= Radie + Target.Radie)
                        {
                            // Contact means the centres are no farther apart than the two radii.
                            // If the target is blocking and passes the CheckDistanceAndAngle test
                            // (AttackRange plus its radius, a quarter-turn angle), no damage is
                            // dealt and AnimationSpeed is halved.
                            if (Target.CurrentState == State.Block && Character.CheckDistanceAndAngle(Target, Position, AttackRange + (int)Target.Radie, (float)Math.PI / 2))
                            {
                                AnimationSpeed /= 2;

                                DeathSound.Play();
                            }
                            else //Attack
                            {
                                // Next(0, 100) yields 0 to 99, so CriticalChance 15 lets 15 of the
                                // 100 values double the damage. The hit angle points from the
                                // beast to the target.
                                if (Storage.random.Next(0, 100) < CriticalChance)
                                    Target.DamageCharacter(Damage * 2, MagicDamage, (float)(Math.Atan2(Target.Position.Y - Position.Y, Target.Position.X - Position.X)));
                                else
                                    Target.DamageCharacter(Damage, MagicDamage, (float)(Math.Atan2(Target.Position.Y - Position.Y, Target.Position.X - Position.X)));

                                // The target's push is added along the beast's facing, while the
                                // beast's own Direction is replaced by a push the opposite way.
                                Target.Direction += Target.Push(Angle, MeleeKnockBack);
                                Direction = Push(Angle - (float)Math.PI, MeleeKnockBack);
                            }
                            
                            // Blocked or not, the lunge ends on contact and a 200 ms pause begins.
                            IsAnimated = false;
                            CurrentState = State.Recharge;
                            ChargeTime = 0;
                        }
                        
                        break;
                    case State.Flee:
                        // Leaps at five times speed along the WalkingAngle chosen on entry while
                        // still turning to face the target.
                        MovementSpeed = StandardMovementSpeed * 5;
                        JumpedDistance += MovementSpeed * (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                        Angle = CalculateAngle(Position, Target.Position, Angle, TurnAngleSpeed * (float)gameTime.ElapsedGameTime.TotalMilliseconds);

                        // The leap ends once more than JumpDistance is covered, and JumpedDistance
                        // is zeroed.
                        if (JumpedDistance > JumpDistance)
                        {
                            CurrentState = State.Nothing;
                            JumpedDistance = 0;
                        }
                      
                        break;
                    case State.Recharge:

                        MovementSpeed = 0;
                        ChargeTime += gameTime.ElapsedGameTime.TotalMilliseconds;

                        // After 200 ms the beast leaps clear. As in the Nothing state,
                        // CalculateJumpDirection may turn this into a new Charge when it is boxed
                        // in.
                        if (ChargeTime > 200)
                        {
                            CurrentState = State.Flee;
                            JumpedDistance = 0;
                            Frame = 0;
                            ChangeAnimation(Charge,0);

                            WalkingAngle = CalculateJumpDirection(AllTiles,AllEnemies);
                        }
                        break;

                    // These states set nothing, so the beast keeps the speed and angle last set.
                    case State.Swimming:
                            break;
                        case State.Damage:
                            break;
                }
                
                // Every living state moves through this one call, along WalkingAngle.
                Position = MoveCharacter(gameTime, WalkingAngle, AllEnemies, AllTiles, Allies);

                Health.Position = Position;
            }
            else
            {
                // A dead beast fades, with Opacity dropping by 0.3 per millisecond, so 100 ms
                // removes 30. The colour is rebuilt as grey with zero alpha.
                Opacity -= 0.3f * gameTime.ElapsedGameTime.TotalMilliseconds;
                ObjectColor = new Color((byte)Opacity, (byte)Opacity, (byte)Opacity, (byte)0);
            }
        }
        public override void Draw(SpriteBatch spritebatch, Vector2 DrawOffset, float Zoom)
        {
            base.Draw(spritebatch, DrawOffset, Zoom);
        }
        /// <summary>
        /// Damages the Character and 
        /// extra: if attacked while in attack mode then change to falls back
        /// </summary>
        /// <param name="Damage">incoming Damage</param>
        public override void DamageCharacter(float Damage, float MagicDamage, float angle)
        {
            base.DamageCharacter(Damage, MagicDamage, angle);

            // A hit during a lunge interrupts it: the beast leaps straight away from the target
            // without the free-direction search.
            if (CurrentState == State.Attack)
            {
                DeathSound.Play();

                CurrentState = State.Flee;
                Frame = 0;
                ChangeAnimation(Charge, 0);

                WalkingAngle = CalculateAngle(Target.Position, Position);
            }
        }
        /// <summary>
        /// Finds a free direction to run. 0.63 rad precission
        /// </summary>
        /// <param name="Tiles">Tiles to apply</param>
        public float CalculateJumpDirection(List<ObjectTile> Tiles, List<Enemy> Enemies)
        {
            float jumpDirection = Angle;
            // ScanRange is one fifth of pi radians. It is both the step between candidates and the
            // width of the cone that must be clear.
            float ScanRange = 0.62831853071795862f;

            // n-te linie || m-te reihe
            for (int n = 1; n < 4; n++)
            {
                //alle reihen durch
                for (int m = -1; m < 2; m+=2)
                {
                    // Candidates fan out from straight behind the facing, alternating sides:
                    // behind minus 0.63, behind plus 0.63, then plus or minus 1.26, then plus or
                    // minus 1.88 rad. Straight behind is never tried.
                    jumpDirection = Angle + (n * m * ScanRange) - (float)Math.PI ;

                    bool Space = true;

                    for (int i = 0; i < Tiles.Count; i++)
                    {
                        // A direction is rejected if any tile passes the CheckDistanceAndAngle
                        // test within JumpDistance in that cone.
                        if (CheckDistanceAndAngle(this, Tiles[i].Position, (int)this.JumpDistance, ScanRange, jumpDirection))
                        {
                            Space = false;
                            break;
                        }

                    }

                    if (Space == true)
                    {
                        for (int i = 0; i < Enemies.Count; i++)
                        {
                            // Enemies are tested the same way, skipping any at exactly the beast's
                            // own position, which leaves the beast itself out.
                            if (CheckDistanceAndAngle(this, Enemies[i].Position, (int)this.JumpDistance, ScanRange, jumpDirection) && Enemies[i].Position != this.Position)
                            {
                                Space = false;
                                break;
                            }

                        }
                    }

                    if (Space == true)
                    {
                        return jumpDirection;
                    }
                    
                }
            }

            // With all six candidates blocked, the state becomes Charge and the current facing is
            // returned. This overrides the Flee state the caller has just set.
            CurrentState = State.Charge;

            //fallback
            return Angle;
        }

        private void CheckIfAttack(GameTime gameTime)
        {
            ChargeTime += gameTime.ElapsedGameTime.TotalMilliseconds;

            // One roll per second spent circling or backing off. Next(0, 10) > 7 passes only for 8
            // and 9, a 2 in 10 chance to start a charge, and the timer resets either way.
            if (ChargeTime > 1000)
            {
                // Attack
                if (Storage.random.Next(0, 10) > 7)
                {
                    Frame = 0;
                    CurrentState = State.Charge;
                    ChangeAnimation(Charge, 0);
                }

                ChargeTime = 0;
            }
        }
    }
}
