/*
 * Shared movement, collision, damage and swimming logic for moving figures. MoveCharacter is the
 * core: it eases the velocity in Direction toward the walking direction, proposes a new position,
 * recentres Rect on it through Update(GameTime, Vector2), then corrects that position against
 * tiles, enemies and allies and returns it for the caller to store in Position. Water tiles switch
 * CurrentState to Swimming through Dive, and leaving water switches back through ReturnFromWater,
 * each swapping between the Walk and Swim animations. DamageCharacter and the static
 * CheckDistanceAndAngle serve melee code in subclasses such as Enemy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Audio;

namespace MeltaTix
{
    class Character : AnimatedObject
    {
        /// <summary>
        /// Enemy drives its attack cycle through Nothing, Attack and Damage; in this class Swimming
        /// is set by Dive and cleared by ReturnFromWater.
        /// </summary>
        public enum State
        {
            Nothing,
            Swimming,
            Charge,
            Attack,
            Damage,
            Recharge,
            Block,
            BlockRecharge,
            SpellCharge,
            SpellCast,
            SpellDamage,
            Flee,

        }

        public State CurrentState = State.Nothing;
        public Animation Walk, Swim;
        /// <summary>
        /// Collision box for tile tests; MoveCharacter recentres it on the candidate position
        /// before testing, so its Width and Height must already be set.
        /// </summary>
        public Rectangle Rect;
        public int Arrows;
        public float Armor;
        public float MagicArmor;
        public float HPMax;
        public float HP;
        public float MovementSpeed;
        public bool CanSwim;
        public bool IsWalking;
        public SoundEffect DeathSound, DamageSound;
        public List<Buff> AllBuffs = new List<Buff>();

        /// <summary>
        /// Strength Enemy passes to Target.Push when its melee blow lands.
        /// </summary>
        public float MeleeKnockBack = 0;

        public Character()
        {
            IsAlive = true;

        }

        public void Update(GameTime gametime, Vector2 TmpPosition)
        {
            // Centres Rect on the given point; only the rectangle moves, and Position is left for
            // the caller.
            Rect.X = (int)TmpPosition.X - Rect.Width / 2;
            Rect.Y = (int)TmpPosition.Y - Rect.Height / 2;
        }

        public virtual void Update(GameTime gameTime, List<Enemy> AllEnemies, List<Shot> AllShots, List<ObjectTile> AllTiles, List<Ally> Allies)
        { }

        public virtual Vector2 MoveCharacter(GameTime gameTime, float MovingAngle, List<Enemy> AllEnemies, List<ObjectTile> AllTiles, List<Ally> Allies)
        {
            bool InWater = false;
            Vector2 Forward;
            Rectangle RectCollition = new Rectangle();
            if (IsWalking)
                Forward = new Vector2((float)Math.Cos(MovingAngle), (float)Math.Sin(MovingAngle)) * MovementSpeed;
            else
                Forward = Vector2.Zero;

            // Direction is eased toward Forward by elapsed/100 of the gap each frame: at 16 ms it
            // covers 16 percent. Starting and stopping are therefore gradual, and pushes added to
            // Direction fade out the same way.
            var DeltaPos = (Direction - Forward) * (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            Direction -= DeltaPos / 100; 
            var TmpPos = Direction * (float)gameTime.ElapsedGameTime.TotalMilliseconds + Position;
            

            // Rect must follow the candidate position before the tile tests below, since they
            // intersect against Rect.
            Update(gameTime, TmpPos);

            for (int i = 0; i < AllTiles.Count; i++)
            {
                if (Rect.Intersects(AllTiles[i].Rect))
                {
                    switch (AllTiles[i].onWalk)
                    {
                        case ObjectTile.OnWalk.Water:
                            if (CanSwim)
                            {
                                if(CurrentState != Character.State.Swimming)
                                    Dive();
                                InWater = true;
                            }
                            else
                            {
                                // A non-swimmer treats water like a solid square tile.
                                RectCollition = Rectangle.Intersect(Rect, AllTiles[i].Rect);

                                // The overlap's shorter side picks the push axis: a 20 wide by 4
                                // high overlap is resolved vertically by 4 pixels. Equal sides
                                // leave the position unchanged.
                                if (RectCollition.Height < RectCollition.Width)
                                {
                                    TmpPos.Y = OnTileCollitionY(TmpPos, RectCollition);
                                }

                                else if (RectCollition.Height > RectCollition.Width)
                                {
                                    TmpPos.X = OnTileCollitionX(TmpPos, RectCollition);
                                }
                            }
                            break;

                        case ObjectTile.OnWalk.Square:
                            RectCollition = Rectangle.Intersect(Rect, AllTiles[i].Rect);

                            if (RectCollition.Height < RectCollition.Width)
                            {
                                TmpPos.Y = OnTileCollitionY(TmpPos, RectCollition);
                            }

                            else if (RectCollition.Height > RectCollition.Width)
                            {
                                TmpPos.X = OnTileCollitionX(TmpPos, RectCollition);
                            }
                            break;

                        case ObjectTile.OnWalk.Circle:
                            // Circle tiles push the mover radially out to the touching distance.
                            if (Vector2.Distance(TmpPos, AllTiles[i].Position) < AllTiles[i].Radie + Radie)
                            {
                                TmpPos = OnCollition(TmpPos, AllTiles[i]);
                            }
                            break;

                        case ObjectTile.OnWalk.Slow:
                            // Each overlapped slow tile halves the remaining step for this frame.
                            TmpPos = (TmpPos + Position) / 2;
                            break;

                        case ObjectTile.OnWalk.Enter:
                            RectCollition = Rectangle.Intersect(Rect, AllTiles[i].Rect);
                            // OnEnter is called on every frame the rectangles overlap, and the
                            // tile then blocks movement like a square one.
                            OnEnter((EnterTile)AllTiles[i]);
                            if (RectCollition.Height < RectCollition.Width)
                            {
                                TmpPos.Y = OnTileCollitionY(TmpPos, RectCollition);
                            }

                            else if (RectCollition.Height > RectCollition.Width)
                            {
                                TmpPos.X = OnTileCollitionX(TmpPos, RectCollition);
                            }
                            break;
                    }
                }
            }

            // Any rectangle-resolved tile overlap (square, enter, or water without swimming) ends
            // the move here. This frame therefore skips the enemy and ally pushes and the water
            // handling below.
            if (RectCollition != Rectangle.Empty)
            {
                return TmpPos;
            }

 
                for (int i = 0; i < AllEnemies.Count; i++)
                {
                    // Exceptions thrown while checking an enemy are swallowed, and the loop
                    // continues with the next one.
                    try
                    {
                        if (Vector2.Distance(TmpPos, AllEnemies[i].Position) < Radie + AllEnemies[i].Radie)
                        {
                            // Comparing against the current Position skips the mover itself when
                            // it is in the list, along with any figure at exactly the same spot.
                            if (this.Position != AllEnemies[i].Position)
                            {
                                if (AllEnemies[i].IsAlive)
                                {
                                    TmpPos = OnCollition(TmpPos, AllEnemies[i]);
                                }
                            }
                        }
                    }
                    catch
                    { }

                }
            

            for (int i = 0; i < Allies.Count; i++)
            {

                if (Vector2.Distance(TmpPos, Allies[i].Position) < Radie + Allies[i].Radie)
                {
                    if (this.Position != Allies[i].Position)
                    {
                        if (Allies[i].IsAlive)
                        {
                            TmpPos = OnCollition(TmpPos, Allies[i]);
                        }
                    }
                }
            }  
            // Swimmable water halves the step; otherwise a swimmer that reached dry ground leaves
            // the water.
            if (InWater)
                TmpPos = (TmpPos + Position) / 2;
            else if(CurrentState == State.Swimming)
                ReturnFromWater();

            return TmpPos;
        }

        public virtual void OnEnter(EnterTile tile)
        { }

        /// <summary>
        /// Places the mover on the line from the other object's centre at exactly the sum of radii.
        /// With the other at (0,0), the candidate at (3,0) and radii summing to 10, the result is
        /// (10,0).
        /// </summary>
        private Vector2 OnCollition(Vector2 TmpPosition, Object GameObject)
        {
            float tmp = (float)Math.Atan2(GameObject.Position.Y - TmpPosition.Y, GameObject.Position.X - TmpPosition.X);
            return GameObject.Position - new Vector2((float)Math.Cos(tmp), (float)Math.Sin(tmp)) * (Radie + GameObject.Radie);
        }

        /// <summary>
        /// When the overlap shares the character's left edge, the tile is on the left, so X moves
        /// right by the overlap width. Sharing the right edge moves it left, and an overlap
        /// touching neither edge leaves X unchanged.
        /// </summary>
        private float OnTileCollitionX(Vector2 TmpPosition, Rectangle TmpRect)
        {
            if (TmpRect.Left == Rect.Left)
            {
                return TmpPosition.X + TmpRect.Width;
            }
            else if (TmpRect.Right == Rect.Right)
            {
                return TmpPosition.X - TmpRect.Width;
            }
            return TmpPosition.X;
        }

        /// <summary>
        /// Same as the X case, vertically: an overlap sharing the bottom edge lifts the character
        /// by its height, and one sharing the top pushes it down.
        /// </summary>
        private float OnTileCollitionY(Vector2 TmpPosition, Rectangle TmpRect)
        {
            if (TmpRect.Bottom == Rect.Bottom)
            {
                return TmpPosition.Y - TmpRect.Height;
            }
            else if (TmpRect.Top == Rect.Top)
            {
                return TmpPosition.Y + TmpRect.Height;
            }
            return TmpPosition.Y;
        }

        public virtual void DamageCharacter(float Damage, float MagicDamage, float angle)
        {
            // Each damage kind is scaled by 2/(armor + 3): 7 physical damage against 0 armor
            // removes about 4.67 HP, and against 4 armor exactly 2.
            HP -= Damage * 2 / (Armor + 3);
            HP -= MagicDamage * 2 / (MagicArmor + 3);
            
            // Below 1 HP the character dies and turns fully transparent; the blood effect below is
            // still added, even for zero damage.
            if (HP < 1)
            {
                DeathSound.Play();
                IsAlive = false;
                ObjectColor.A = 0;
            }
            if (Damage > 0)
                    DamageSound.Play();
            var effect = new Blood();
            effect.LoadGraphics();
            effect.Position = Position;
            effect.Angle = angle;
            GameOn.AllEffects.Add(effect);
        }

        public static bool CheckDistanceAndAngle(Character character, Vector2 TargetPosition, int Distance, float AngleMissMatch, float Angle)
        {
            bool HasHit = false;
            if (Vector2.Distance(character.Position, TargetPosition) < Distance)
            {
                //for melee
                float TargetAngle;
                TargetAngle = (float)Math.Atan2(TargetPosition.Y - character.Position.Y, TargetPosition.X - character.Position.X);

                // WrapAngle maps both differences into minus pi to pi, so together the checks
                // require the target to lie within AngleMissMatch of Angle on either side. Angle
                // 0, a target at 30 degrees and a 45 degree tolerance count as a hit.
                if (AngleMissMatch > MathHelper.WrapAngle(Angle - TargetAngle) && AngleMissMatch > MathHelper.WrapAngle(TargetAngle - Angle))
                {
                    HasHit = true;
                }
            }
            return HasHit;
        }
        public static bool CheckDistanceAndAngle(Character character, Vector2 TargetPosition, int Distance, float AngleMissMatch)
        {
            // Uses the character's own facing.
            return CheckDistanceAndAngle(character, TargetPosition, Distance, AngleMissMatch, character.Angle);
        }

        //return from water
        public virtual void ReturnFromWater()
        {
            this.CurrentState = State.Nothing;
            Storage.SoundWaterSplash.Play(Storage.SoundEffectVolume, 0f, 0f);
            // Frame resets so the walk animation starts at its first frame; Dive mirrors this for
            // Swim.
            Frame = 0;
            ChangeAnimation(Walk);
        }


        //DiveInWater

        private void Dive()
        {
            // MoveCharacter calls this only when not already swimming, so the splash plays once
            // per entry into water.
            CurrentState = State.Swimming;
            Storage.SoundWaterSplash.Play(Storage.SoundEffectVolume, 0f, 0f);
            Frame = 0;
            ChangeAnimation(Swim);
        }
    }
}
