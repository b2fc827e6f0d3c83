/*
 * Hostile characters: creation by type name or by a weighted random pick, a per-frame behaviour
 * loop, animation stepping and loot on death. The attack is split across two methods.
 * UpdateDrawRectangle advances frames and flips CurrentState from Attack to Damage at DamageFrame,
 * and the next Update sees Damage, resets it to Attack and applies the hit or fires a MagicMissile
 * once. When the non-looping attack animation ends, UpdateDrawRectangle returns to Nothing and
 * Walk, which lets Update walk and attack again. Die hands out items, experience and score to the
 * hero.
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
    class Enemy : Character
    {
        public int Experiance;
        public Animation Attack;
        public int Damage, MagicDamage;
        public int AttackRange;
        public int AttackSpeed;
        public float TurnAngleSpeed;
        public double Opacity = 255;
        public Character Target;
        /// <summary>
        /// Shared by all enemies and recomputed by Spawn(int) from the points value.
        /// </summary>
        public static int RespawnTime = 1000;
        public int Sight;
        public Vector2 SpawnPoint;
        public EnemyHealthBar Health = new EnemyHealthBar();
        public int CriticalChance = 0;
        public bool Melee = true;

        public int DamageFrame = 6;

        public Enemy()
        {
            IsAnimated = false;
            Angle = 0;
        }

        public override void LoadGraphics()
        {
            Health.Size = 0.3f;
            Health.YOffset = Height / 2;
            Health.LoadGraphics();
            base.LoadGraphics();
            // Position must be set before LoadGraphics, because the collision box and SpawnPoint
            // are taken from it here.
            Rect = new Rectangle((int)Position.X - Width / 2, (int)Position.Y - Height / 2, Width, Height);
            SpawnPoint = Position;
        }
        /// <summary>
        /// Matches the full type name string; unknown names give a plain Enemy.
        /// </summary>
        public static Enemy GetEnemy(string EnemyName)
        {
            if (EnemyName == "MeltaTix.BlueSlime")
                return new BlueSlime();
            if (EnemyName == "MeltaTix.Zombie")
                return new Zombie();
            if (EnemyName == "MeltaTix.ElementalSpirit")
                return new ElementSpirit();
            if (EnemyName == "MeltaTix.PhanthomKnight")
                return new PhanthomKnight();
            if (EnemyName == "MeltaTix.Wolf")
                return new Wolf();
            
            return new Enemy();
        }

        public static Enemy Spawn(List<EnemySpawn> AllSpawns, int TotalEnemySpawnRange)
        {
            // EncounterChance values act as cumulative thresholds in list order. With chances 30
            // and 80 and a range of 100, a draw of 50 returns the second spawn's stored enemy
            // instance, and a draw of 90 returns a plain Enemy.
            int Random = new Random().Next(0, TotalEnemySpawnRange);

            for (int i = 0; i < AllSpawns.Count; i++)
            {
                if (Random < AllSpawns[i].EncounterChance)
                {
                    return AllSpawns[i].enemy;
                }
            }
            return new Enemy();
        }

        public static Enemy Spawn(int Points)
        {
            Enemy spawn = new Enemy();
            // Points must be at least 0 for Next. The draw runs from 1 to Points, so below 500
            // points only zombies appear, and higher totals open stronger kinds.
            int Random = new Random().Next(1, Points + 1);
            if (Random < 500)
            {
                spawn = new Zombie();
            }
            else if (Random < 1000)
            {
                spawn = new BlueSlime();
            }
            else if (Random < 2500)
            {
                spawn = new ElementSpirit();
            }
            else
            {
                // Draws of 8 or 9 out of 0 to 9 give a wolf, a 20 percent chance.
                if (Storage.random.Next(0, 10) > 7)
                    spawn = new Wolf();
                else
                    spawn = new PhanthomKnight();
            }

            // Integer division shortens respawn time as points grow: 0 points gives 1007, 2000
            // gives 507 and 8000 gives 207.
            RespawnTime = 2000000 / (Points + 2000) + 7;
            return spawn;
        }

        public override void Update(GameTime gameTime, List<Enemy> AllEnemies, List<Shot> AllShots, List<ObjectTile> AllTiles, List<Ally> Allies)
        {
            // Enemies walk only while in Nothing, so they stand still through the attack
            // animation; dead ones still pass through MoveCharacter and slow to a halt.
            IsWalking = false;
            if (IsAlive)
            {
                if (CurrentState == State.Nothing)
                {
                    IsWalking = true;
                }
                if (Target != null)
                {
                    Angle = CalculateAngle(this.Position, Target.Position, Angle, TurnAngleSpeed * (float)gameTime.ElapsedGameTime.TotalMilliseconds);

                    // Starts an attack when the target is within AttackRange and within a 45
                    // degree cone on either side of the facing.
                    if (Character.CheckDistanceAndAngle(this, Target.Position, AttackRange, 45 * (float)Math.PI / 180))
                    {
                        if (CurrentState == State.Nothing)
                        {
                            Frame = 0;
                            CurrentState = State.Attack;
                            ChangeAnimation(Attack);
                        }
                    }
                    if (CurrentState == State.Damage)
                    {
                        
                        // Switching back to Attack makes the hit apply once per animation.
                        CurrentState = State.Attack;
                        if (Melee)
                        {
                            if (Character.CheckDistanceAndAngle(this, Target.Position, AttackRange + (int)Radie, 45 * (float)Math.PI / 180))
                            {
                                // A blocking target that faces the enemy within 90 degrees takes
                                // no damage, and the enemy's animation slows to half speed
                                // instead.
                                if (Target.CurrentState == Character.State.Block && Character.CheckDistanceAndAngle(Target, Position, AttackRange + (int)Target.Radie, 90 * (float)Math.PI / 180))
                                {
                                    AnimationSpeed /= 2;
                                }
                                else
                                {
                                    // Draws of 0 to 99 below CriticalChance double the physical
                                    // damage, so a CriticalChance of 10 crits 10 percent of the
                                    // time.
                                    if (Storage.random.Next(0, 100) >= CriticalChance)
                                        Target.DamageCharacter(Damage, MagicDamage, (float)Math.Atan2(Target.Position.Y - Position.Y, Target.Position.X - Position.X));
                                    else
                                        Target.DamageCharacter(Damage * 2, MagicDamage, (float)Math.Atan2(Target.Position.Y - Position.Y, Target.Position.X - Position.X));

                                    Target.Direction += Target.Push(Angle, MeleeKnockBack);
                                }
                            }
                        }
                        else
                        {
                            var shoot = new MagicMissile();
                            shoot.Power = Damage;
                            shoot.MagicPower = MagicDamage;
                            shoot.Position = Position;
                            shoot.StartPos = Position;
                            shoot.Angle = Angle;
                            shoot.LoadGraphics();
                            AllShots.Add(shoot);
                        }
                    }
                    // The chase is dropped once the enemy is farther than Sight from its spawn
                    // point or from the target; afterwards it turns back toward SpawnPoint.
                    if (Vector2.Distance(Position, SpawnPoint) > Sight || Vector2.Distance(Position, Target.Position) > Sight)
                    {
                        Target = null;
                    }
                }
                else
                {
                    Angle = CalculateAngle(this.Position, SpawnPoint, Angle, TurnAngleSpeed * (float)gameTime.ElapsedGameTime.TotalMilliseconds);
                }
            }
            else
            {
                // Fades by 0.3 per millisecond, from 255 to 0 in 850 ms.
                Opacity -= 0.3f * gameTime.ElapsedGameTime.TotalMilliseconds;
                ObjectColor = new Color((byte)Opacity, (byte)Opacity, (byte)Opacity, (byte)0);
            }

            Position = MoveCharacter(gameTime, Angle, AllEnemies, AllTiles, Allies);
            Health.Position = Position;
        }

        public override void Draw(SpriteBatch spritebatch, Vector2 DrawOffset, float Zoom)
        {
            base.Draw(spritebatch, DrawOffset, Zoom);

            Health.Draw(spritebatch, DrawOffset, Zoom);
        }

        public override void UpdateDrawRectangle()
        {
            Frame++;

            if (CurrentState == State.Attack)
            {
                if (Frame == DamageFrame)
                {
                    CurrentState = State.Damage;
                }
            }
            // After the last of Pic*Pic frames a looping animation restarts, while a one-shot
            // attack ends the attack and restores Walk.
            if (Frame >= Pic * Pic)
            {
                if (IsLooping)
                {
                    Frame = 0;
                }
                else
                {
                    Frame = 0;
                    CurrentState = State.Nothing;
                    ChangeAnimation(Walk);
                }
            }
            // Frame 6 with Pic 4 is drawn from column 2, row 1 of the sheet.
            DrawRectangle = new Rectangle(Frame % Pic * Width, Frame / Pic * Height, Width, Height);

        }

        public void UpdateHealthBar()
        {
            Health.Update((int)HP, (int)HPMax);
        }

        public virtual Item Dropp()
        {
            return null;
        }

        public void Die(Hero PlayerHero, List<Item> AllItems, ContentManager Content)
        {
            Gfx = null;
            Walk = null;
            Attack = null;
            Item DroppedItem = Dropp();

            if (DroppedItem != null)
            {
                DroppedItem.LoadGraphics();
                DroppedItem.Gfx = DroppedItem.IconGfx;
                AllItems.Add(DroppedItem);
            }

            if (Arrows > 0)
            {
                DroppedItem = new ItemArrow();
                DroppedItem.Position = Position;
                DroppedItem.LoadGraphics();
                DroppedItem.Gfx = DroppedItem.IconGfx;
                DroppedItem.Size = 0.5f;
                // Drops a random 0 to Arrows arrows, added only when there is at least one.
                DroppedItem.Stack = Storage.random.Next(0, Arrows + 1);
                if(DroppedItem.Stack > 0)
                    AllItems.Add(DroppedItem);
            }

            // Next(0, 100) > 50 passes for 51 to 99, a 49 percent heart drop, and only while the
            // hero is hurt.
            if (PlayerHero.HP < PlayerHero.HPMax && Storage.random.Next(0, 100) > 50)
            {
                DroppedItem = new Heart();
                DroppedItem.Position = Position;
                DroppedItem.LoadGraphics();
                DroppedItem.Gfx = DroppedItem.IconGfx;
                DroppedItem.Size = 0.5f;
                AllItems.Add(DroppedItem);
            }
            // Each experience point also adds 18 score.
            PlayerHero.Experiance += Experiance;
            PlayerHero.Score += Experiance * 18;
        }
    }
}
