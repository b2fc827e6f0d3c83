/*
 * Runs the player character: it derives combat stats from six attributes plus equipped armour,
 * turns keyboard and mouse input into movement and a state machine of blocking, melee or bow
 * attacks and spell casting, and handles pickups, damage and entering or leaving interior maps.
 * Update runs on the game thread each frame and moves the state forward on input.
 * UpdateDrawRectangle advances animation frames and makes the frame-driven transitions. Outside
 * code calls ReleasingAttack and ReleaseSpell to produce the actual hits. A background thread,
 * created in the constructor and started by LoadGraphics, trickles gold and experience,
 * regenerates energy and ticks buffs. EP and AllBuffs are shared with that thread and are guarded
 * by lock(this).
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Threading;
#endregion

namespace MeltaTix
{
    class Hero : Character
    {
        public string Name;
        public string MapName = "EndlessForest1";
        public enum AllElement { None, Fire, Water, Earth, Air, Lightning };

        /// <summary>
        /// The game calls ChangeAnimation with these clips when the state changes. Spear and Staff
        /// attacks reuse AttackAxe, and TargetHold spells reuse MagicCastTarget.
        /// </summary>
        public Animation Block;
        public Animation AttackBow;
        public Animation AttackKnives;
        public Animation AttackSword;
        public Animation AttackAxe;
        public Animation MagicCharge;
        public Animation MagicCastTarget;
        public Animation MagicCastGlobal;

        /// <summary>
        /// Replaced each time LeftShift starts a charge. Its own Update runs on a separate thread,
        /// and the spell states move it in front of the hero each frame.
        /// </summary>
        public MagicLight MagicLight;

        public float acc = 0.0007f;
        /// <summary>
        /// PickUpItem raises this by four points per gold coin.
        /// </summary>
        public float Score = 0;

        /// <summary>
        /// Pickups queue gold in AddingGold with Interlocked.Add. PlayerUpdate moves one coin per
        /// tick of about 15 ms, so a 30-gold pickup takes about 450 ms to count up.
        /// </summary>
        public int Gold = 0;
        public int AddingGold = 0;

        /// <summary>
        /// Fed one point per PlayerUpdate tick from AddingExperiance, the same way as gold.
        /// </summary>
        public int Experiance = 0;
        public int AddingExperiance = 0;
        /// <summary>
        /// PickUpItem caps Arrows at this value. StartNewCharacter assigns Arrows directly.
        /// </summary>
        public int MaxArrows = 50;

        /// <summary>
        /// The legs are a separate sprite. Feet.Angle holds the WASD movement direction, while the
        /// body's Angle follows the mouse, so the hero can walk one way and face another.
        /// </summary>
        public AnimatedObject Feet;
        /// <summary>
        /// Set from an EquiptedWeapon slot when the player clicks. Update, Draw and
        /// UpdateDrawRectangle use it without a null check.
        /// </summary>
        public Weapon WeaponEquipted;
        public Spell SpellEquipted;
        public AllElement Element = AllElement.None;
        public PlayerInfo Info = new PlayerInfo();
        /// <summary>
        /// Replaced at the start of every Update. CheckIfWalking, CalculateWalkingAngle and the
        /// attack and spell checks read this copy.
        /// </summary>
        PlayerInput Input = new PlayerInput();
        public Vector2 DrawOffset;

        /// <summary>
        /// The loop in PlayerUpdate compares this field with the thread it runs on, so assigning a
        /// different Thread here makes the running loop return after its next sleep.
        /// </summary>
        public Thread PlayerUpdateThread;

        public Hero()
        {
            CanSwim = true;
            Feet = new AnimatedObject();
            Position = new Vector2(0, 0);
            DrawOffset = Position;

            // 270 × (π/2) / 90 = 3π/2 radians. That is 270 degrees, which points the hero up the
            // screen when y grows downward.
            Angle = 270 * MathHelper.PiOver2 / 90;

            // Created here but only started in LoadGraphics.
            PlayerUpdateThread = new Thread(PlayerUpdate);
        }

        // Stats
        public float MeleeDamage;
        public float RangedDamage;
        public float CriticalChance;

        public float Stamina;

        public float MagicDamage;
        public float MagicControl;

        /// <summary>
        /// PlayerUpdate adds EPReg to EP on each tick of about 15 ms while EP is below EPMax. The
        /// base rate of 0.017 gives roughly 1.1 energy per second.
        /// </summary>
        public float EP;
        public float EPReg;
        public float EPMax;

        /// <summary>
        /// The six attributes start at 1. UpdateStatus scales every bonus by (attribute − 1), so an
        /// attribute still at 1 adds nothing.
        /// </summary>
        public int Str;
        public int Tou;
        public int Agi;
        public int Con;
        public int Int;
        public int Will;

        /// <summary>
        /// These are per-point multipliers applied in UpdateStatus. With the default 1, each
        /// attribute point adds one unit to its stat.
        /// </summary>
        public float MeleeDamagePlus = 1;

        public float ArmorPlus = 1;
        public float RangedDamagePlus = 1;

        public float MovementSpeedPlus = 1;

        public float StaminaPlus = 1;


        public float MagicDamagePlus = 1;

        public float MagicControlPlus = 1;

        public float MagicArmorPlus = 1;

        public float EPRegPlus = 1;

        #region Restarting
        /// <summary>
        /// Resets the attributes and starting resources only. The derived stats change when
        /// UpdateStatus is next called, because that method reads these values.
        /// </summary>
        public virtual void StartNewCharacter()
        {
            Str = 1;
            Tou = 1;
            Agi = 1;
            Con = 1;
            Int = 1;
            Will = 1;
            Experiance = 220;
            Gold = 50;
            Arrows = 50;
        }

        /// <summary>
        /// Recomputes all derived stats from scratch on each call. GetBaseStat resets them first,
        /// so repeated calls do not stack. Example: Str 5 gives MeleeDamage 3 + 1×4 = 7. Str 3 and
        /// Tou 4 give HPMax 40 + 6 + 18 = 64. Con 2 and Int 3 give EPMax 40 + 5×3 = 55. HP and EP
        /// themselves are not changed.
        /// </summary>
        public virtual void UpdateStatus()
        {
            // Must run before the += lines below; otherwise each call would add the bonuses again
            // on top of the previous result.
            GetBaseStat();

            MeleeDamage += MeleeDamagePlus * (Str - 1);
            MagicDamage += MagicDamagePlus * (Int - 1);

            RangedDamage += RangedDamagePlus * (Agi - 1);
            // Base 5 plus one per Agi point, capped at 40. For example, Agi 40 gives 44, which is
            // cut to 40. Armour bonuses are added later in getTotalCriticalChance, so the total
            // can go above 40.
            CriticalChance += (Agi - 1);
            if (CriticalChance > 40)
                CriticalChance = 40;


            Armor += ArmorPlus * (Tou - 1);
            MagicArmor += MagicArmorPlus * (Will - 1);

            // Each Agi point adds 0.002 to the base 0.15. For example, Agi 11 gives 0.17.
            MovementSpeed += 0.002f * MovementSpeedPlus * (Agi - 1);

            // Assigned outright rather than added, so GetBaseStat has no base value for it.
            HPMax = 40 + 3 * (Str - 1) + 6 * (Tou - 1);

            EPMax = 40 + 5 * ((Con + Int) - 2);
            // Con and Will together drive regeneration. For example, Con 3 and Will 2 give 0.017 +
            // 0.002 × 3 = 0.023 per tick.
            EPReg += 0.002f * EPRegPlus * ((Con + Will) - 2);

            Stamina += StaminaPlus * (Con - 1);

            MagicControl += MagicControlPlus * (Will - 1);

            // Pushes the new maximums into the HUD bars at once instead of waiting for the next
            // background tick.
            Info.Energy.Update((int)EP, (int)EPMax);
            Info.Health.Update((int)HP, (int)HPMax);
        }

        /// <summary>
        /// Sets every additive stat back to its level-one value. UpdateStatus relies on this
        /// starting point before it adds the attribute bonuses.
        /// </summary>
        public virtual void GetBaseStat()
        {
            MeleeDamage = 3;

            Armor = 3;

            RangedDamage = 3;

            MovementSpeed = 150f / 1000f;

            Stamina = 3;

            MagicDamage = 3;

            MagicControl = 3;

            MagicArmor = 3;

            EPReg = 17f / 1000f;

            CriticalChance = 5;
        }
        #endregion

        /// <summary>
        /// Each getAdded method walks every EquiptedArmor slot, skips empty ones and sums one
        /// property of the equipped armour. The result is 0 when nothing is worn. The methods are
        /// recomputed on every call, so a newly equipped piece counts immediately.
        /// </summary>
        public float getAddedArmor()
        {
            float Inc = 0;
            for (int i = 0; i < Info.EquiptedArmor.Length; i++)
            {
                if (Info.EquiptedArmor[i].armor != null)
                    Inc += Info.EquiptedArmor[i].armor.AddedArmor;
            }

            return Inc;
        }
        public float getAddedMeleeDamage()
        {
            float Inc = 0;
            for (int i = 0; i < Info.EquiptedArmor.Length; i++)
            {
                if (Info.EquiptedArmor[i].armor != null)
                    Inc += Info.EquiptedArmor[i].armor.MeleeDamage;
            }

            return Inc;
        }
        public float getAddedRangedDamage()
        {
            float Inc = 0;
            for (int i = 0; i < Info.EquiptedArmor.Length; i++)
            {
                if (Info.EquiptedArmor[i].armor != null)
                    Inc += Info.EquiptedArmor[i].armor.RangedDamage;
            }

            return Inc;
        }
        public float getAddedMovementSpeed()
        {
            float Inc = 0;
            for (int i = 0; i < Info.EquiptedArmor.Length; i++)
            {
                if (Info.EquiptedArmor[i].armor != null)
                    Inc += Info.EquiptedArmor[i].armor.MovementSpeed;
            }

            return Inc;
        }
        public float getAddedCriticalChance()
        {
            float Inc = 0;
            for (int i = 0; i < Info.EquiptedArmor.Length; i++)
            {
                if (Info.EquiptedArmor[i].armor != null)
                    Inc += Info.EquiptedArmor[i].armor.CriticalChance;
            }

            return Inc;
        }
        public float getAddedStamina()
        {
            float Inc = 0;
            for (int i = 0; i < Info.EquiptedArmor.Length; i++)
            {
                if (Info.EquiptedArmor[i].armor != null)
                    Inc += Info.EquiptedArmor[i].armor.Stamina;
            }

            return Inc;
        }
        public float getAddedMagicDamage()
        {
            float Inc = 0;
            for (int i = 0; i < Info.EquiptedArmor.Length; i++)
            {
                if (Info.EquiptedArmor[i].armor != null)
                    Inc += Info.EquiptedArmor[i].armor.MagicDamage;
            }

            return Inc;
        }
        public float getAddedMagicControl()
        {
            float Inc = 0;
            for (int i = 0; i < Info.EquiptedArmor.Length; i++)
            {
                if (Info.EquiptedArmor[i].armor != null)
                    Inc += Info.EquiptedArmor[i].armor.MagicControl;
            }

            return Inc;
        }
        public float getAddedMagicArmor()
        {
            float Inc = 0;
            for (int i = 0; i < Info.EquiptedArmor.Length; i++)
            {
                if (Info.EquiptedArmor[i].armor != null)
                    Inc += Info.EquiptedArmor[i].armor.MagicArmor;
            }

            return Inc;
        }

        /// <summary>
        /// Each getTotal method returns the armour bonus plus the attribute-derived value. Attack
        /// energy cost, arrow power, melee damage, critical rolls and incoming damage all read
        /// these totals.
        /// </summary>
        public float getTotalMeleeDamage()
        {
            return getAddedMeleeDamage() + MeleeDamage;
        }
        public float getTotalArmor()
        {
            return getAddedArmor() + Armor;
        }
        public float getTotalRangedDamage()
        {
            return getAddedRangedDamage() + RangedDamage;
        }
        public float getTotalMovementSpeed()
        {
            return getAddedMovementSpeed() + MovementSpeed;
        }
        public float getTotalStamina()
        {
            return getAddedStamina() + Stamina;
        }
        public float getTotalMagicControl()
        {
            return getAddedMagicControl() + MagicControl;
        }
        public float getTotalMagicDamage()
        {
            return getAddedMagicDamage() + MagicDamage;
        }
        public float getTotalMagicArmor()
        {
            return getAddedMagicArmor() + MagicArmor;
        }
        public float getTotalCriticalChance()
        {
            return getAddedCriticalChance() + CriticalChance;
        }


        /// <summary>
        /// Thread.Start throws if the thread was already started, so this must run only once per
        /// Hero instance.
        /// </summary>
        public override void LoadGraphics()
        {
            Info.LoadGraphics();

            // The background loop starts here, before the base class has loaded graphics or Rect
            // is set.
            PlayerUpdateThread.Start();

            base.LoadGraphics();
            // A 50×50 collision box whose top-left corner is at Position.
            Rect = new Rectangle((int)Position.X, (int)Position.Y, 50, 50);
        }

        public void DrawPlayerHelper(SpriteBatch spritebatch, SpriteFont font)
        {
            Info.Draw(spritebatch, font, this);
        }

        /// <summary>
        /// Per-frame game-thread update. It stores the input, turns the body toward the cursor,
        /// reads WASD into a movement direction and moves the hero. It then advances the state
        /// machine on input and finally syncs the feet, the weapon and the HUD to the new position.
        /// </summary>
        public void Update(GameTime gameTime, PlayerInput Input, Vector2 DrawOffset, float Zoom, List<Enemy> AllEnemies, List<ObjectTile> AllTiles, List<Ally> Allies)
        {
            this.Input = Input;

            // Converts the mouse position to world space by adding the camera offset and
            // subtracting half the screen size. The turn step scales with elapsed milliseconds, so
            // the turn speed does not depend on frame rate.
            if (CurrentState != State.Swimming)
                Angle = CalculateAngle(Position * Zoom, Input.Position + DrawOffset * Zoom - MainGame.ScreenSize / 2, Angle, 0.03f * (float)gameTime.ElapsedGameTime.TotalMilliseconds);

            IsWalking = CheckIfWalking();
            CalculateWalkingAngle();

            // Moves along Feet.Angle, the WASD direction, not the facing Angle.
            Position = MoveCharacter(gameTime, Feet.Angle, AllEnemies, AllTiles, Allies);

            // Animation is on by default and is switched off only when idle and standing still.
            IsAnimated = true;

            switch (CurrentState)
            {
                case State.Nothing:
                    if (!IsWalking)
                        IsAnimated = false;
                    // This check is not exclusive with the LeftShift branch below. If Space and
                    // LeftShift are held together, the state ends as SpellCharge. If Space is held
                    // without LeftShift, CheckAttack still runs and a fresh click can replace
                    // Block with Charge.
                    if (Input.CurrentKeyboardState.IsKeyDown(Keys.Space))
                    {
                        CurrentState = State.Block;
                        Frame = 0;
                        ChangeAnimation(Block, 0);
                        WeaponEquipted.ChangeAnimation(WeaponEquipted.Block, 0);
                    }
                    if (Input.CurrentKeyboardState.IsKeyDown(Keys.LeftShift))
                    {
                        // Kills the previous light before replacing it, so at most one light is
                        // drawn.
                        if (MagicLight != null)
                            MagicLight.IsAlive = false;
                        CurrentState = State.SpellCharge;
                        ChangeAnimation(MagicCharge, 0);
                        WeaponEquipted.Gfx = null;
                        MagicLight = new MagicLight(MagicDamage, Position, new Color(105, 105, 255, 135));
                        MagicLight.LoadGraphics();
                        new Thread(MagicLight.Update).Start();
                    }
                    else
                        CheckAttack(gameTime);
                    break;
                case State.Swimming:
                    // While swimming, the body turns toward the swim direction instead of the
                    // cursor.
                    if (IsWalking)
                        Angle = CalculateAngle(Feet.Angle, Angle, 0.01f * (float)gameTime.ElapsedGameTime.TotalMilliseconds);
                    break;
                // Charge lasts until a mouse button is released. UpdateDrawRectangle keeps
                // advancing the pull animation meanwhile.
                case State.Charge:
                    CheckAttackRelease();
                    break;
                case State.Block:
                    // BlockRecharge plays the block frames backwards in UpdateDrawRectangle and
                    // then returns to Nothing.
                    if (Input.CurrentKeyboardState.IsKeyUp(Keys.Space))
                        CurrentState = State.BlockRecharge;
                    break;
                case State.SpellCharge:
                    // Any exception while moving the light is swallowed, so the input checks below
                    // still run this frame.
                    try
                    {
                        // Places the light 30 units ahead along the facing direction. The cast
                        // states use 35.
                        MagicLight.Position = Position + new Vector2((float)Math.Cos(Angle), (float)Math.Sin(Angle)) * 30;
                    }
                    catch { }
                    // Releasing LeftShift cancels the charge and lets the light fade.
                    // CheckIfCastSpell still runs afterwards in the same frame, so a click in that
                    // frame can still start a cast.
                    if (Input.CurrentKeyboardState.IsKeyUp(Keys.LeftShift))
                    {
                        CurrentState = State.Nothing;
                        Frame = 0;
                        ChangeAnimation(Walk, 0);
                        WeaponEquipted.ChangeAnimation(WeaponEquipted.Walk, 0);
                        MagicLight.Dying = true;
                    }
                    CheckIfCastSpell(gameTime);
                    break;
                case State.SpellCast:
                    try
                    {
                        MagicLight.Position = Position + new Vector2((float)Math.Cos(Angle), (float)Math.Sin(Angle)) * 35;
                    }
                    catch { }
                    CheckSpellRelease();
                    break;
                // Nothing in this method leaves SpellDamage; only the light is kept in place.
                case State.SpellDamage:
                    try
                    {
                        MagicLight.Position = Position + new Vector2((float)Math.Cos(Angle), (float)Math.Sin(Angle)) * 35;
                    }
                    catch { }
                    break;
            }
            
            // Synced after the state machine so the feet and weapon draw at this frame's new
            // position.
            Feet.Position = Position;
            Feet.IsAnimated = IsWalking;


            WeaponEquipted.Position = Position;
            WeaponEquipted.Angle = Angle;

            Info.Update(gameTime, Input, this);
        }

        /// <summary>
        /// Background loop. Every 15 ms while the hero is alive it moves one queued gold coin and
        /// experience point, refreshes the bars, regenerates energy and updates buffs. After death
        /// it fades the sprite to black instead.
        /// </summary>
        public void PlayerUpdate()
        {
            while (IsAlive)
            {
                Thread.Sleep(15);
                // Stops if PlayerUpdateThread now refers to a different thread, so a replaced loop
                // cannot keep running alongside a new one.
                if (PlayerUpdateThread != Thread.CurrentThread) return; // replaced or ended: this loop stops

                if (AddingExperiance > 0)
                {
                    Experiance++;
                    AddingExperiance--;
                }

                if (AddingGold > 0)
                {
                    Gold++;
                    // Paired with Interlocked.Add in PickUpItem, so a pickup on the game thread
                    // during this decrement is not lost.
                    Interlocked.Decrement(ref AddingGold);
                }

                Info.Health.Update((int)HP, (int)HPMax);
                Info.Energy.Update((int)EP, (int)EPMax);
                    
                // Overwrites DrawOffset with Position on every tick.
                DrawOffset = Position;

                // The limit check is outside the lock, and a single step can overshoot slightly.
                // For example, EP 54.99 with EPMax 55 and EPReg 0.017 becomes 55.007.
                if (EP < EPMax)
                    lock (this) EP += EPReg;


                // Uses the same lock as Draw and DamageCharacter, so the buff list is not changed
                // while they iterate it. The i-- after RemoveAt keeps the next buff from being
                // skipped.
                lock (this)
                {
                    for (int i = 0; i < AllBuffs.Count; i++)
                    {
                        AllBuffs[i].Update(this);

                        if (AllBuffs[i].HasEnded)
                        {
                            AllBuffs[i].End();
                            AllBuffs.RemoveAt(i);
                            i--;
                        }
                    }
                }
            }
            // The death fade runs 255 steps of 15 ms, about 3.8 seconds. Each step lowers R, G and
            // B by one while G is above zero and copies the colour to the weapon and feet.
            if (PlayerUpdateThread != Thread.CurrentThread) return;
            for (int i = 0; i < 255; i++)
            {
                if (ObjectColor.G > 0)
                {
                    ObjectColor.G -= 1;
                    ObjectColor.R -= 1;
                    ObjectColor.B -= 1;
                    WeaponEquipted.ObjectColor = ObjectColor;
                    Feet.ObjectColor = ObjectColor;
                }
                Thread.Sleep(15);
            }
        }

        /// <summary>
        /// Draws the feet and weapon first so the body covers them; both are hidden while swimming.
        /// Buffs are drawn over the body under the shared lock, and the light is drawn last.
        /// </summary>
        public override void Draw(SpriteBatch spritebatch, Vector2 DrawOffset, float Zoom)
        {
            if (CurrentState != State.Swimming)
            {
                Feet.Draw(spritebatch, DrawOffset, Zoom);
                WeaponEquipted.Draw(spritebatch, DrawOffset, Zoom);
            }
            base.Draw(spritebatch, DrawOffset, Zoom);

            lock (this)
            {
                for (int i = 0; i < AllBuffs.Count; i++)
                {
                    AllBuffs[i].Draw(spritebatch, DrawOffset, Zoom);
                }
            }

            if (MagicLight != null && MagicLight.IsAlive)
            {
                MagicLight.Draw(spritebatch, DrawOffset, Zoom);
            }
        }


        /// <summary>
        /// Moves Frame forward according to the state and holds it on key frames where input or
        /// ReleasingAttack must act. It also makes frame-timed transitions, then picks the source
        /// rectangle from a sprite sheet laid out as a Pic × Pic grid.
        /// </summary>
        public override void UpdateDrawRectangle()
        {
            switch (CurrentState)
            {
                case State.Swimming:
                    // The splash plays whenever the swim cycle passes frame 6, once per loop.
                    Frame++;
                    if (Frame == 6)
                        Storage.SoundWater.Play(Storage.SoundEffectVolume, 0, 0);
                    break;
                case State.SpellCharge:
                    Frame++;
                    break;
                case State.SpellCast:
                    // Stops at frame 4. CheckSpellRelease only lets the spell go once Frame
                    // reaches 4.
                    if (Frame < 4)
                        Frame++;
                    break;
                case State.Nothing:
                    Frame++;
                    break;
                case State.Charge:
                    // The bow pull holds on frame 8. ReleasingAttack fires only when Frame is
                    // above 7.
                    if (WeaponEquipted.WeaponType == Weapon.WeaponTypes.Bow)
                    {
                        if (Frame != 8)
                            Frame++;
                    }
                    break;
                case State.Attack:
                    if (WeaponEquipted.WeaponType == Weapon.WeaponTypes.Bow)
                        Frame++;
                    else
                    {
                        // A melee swing enters Damage at frames 5 and 10, giving up to two hit
                        // phases per swing. In Damage the frame holds for non-bow weapons until
                        // ReleasingAttack sets Attack again.
                        Frame++;
                        if (Frame == 5 || Frame == 10)
                        {
                            CurrentState = State.Damage;
                        }
                    }    
                    break;
                case State.Damage:
                    switch (WeaponEquipted.WeaponType)
                    {
                        // Only bows advance in Damage, up to frame 8. ReleasingAttack then jumps
                        // to frame 9 and Recharge.
                        case Weapon.WeaponTypes.Bow:
                            if (Frame != 8)
                            {
                                Frame++;
                            }
                            break;
                    }
                    break;
                case State.Recharge:
                    Frame++;
                    break;
                case State.Block:
                    // Block holds on frame 3. BlockRecharge counts back down to 0 and then returns
                    // to Nothing with the walk animation.
                    if (Frame < 3)
                        Frame++;
                    break;
                case State.BlockRecharge:
                    Frame--;
                    if (Frame <= 0)
                    {
                        Frame = 0;
                        ChangeAnimation(Walk, 0);
                        WeaponEquipted.ChangeAnimation(WeaponEquipted.Walk, 0);
                        CurrentState = State.Nothing;
                        ChangeAnimation(Walk, 0);
                    }
                    break;
            }

            // At the end of the sheet, looping animations restart. One-shot animations reset the
            // hero and weapon to idle walking. For example, with Pic 4 the frames run 0 to 15.
            if (Frame >= Pic * Pic)
            {
                if (IsLooping)
                    Frame = 0;
                else
                {
                    Frame = 0;
                    CurrentState = State.Nothing;
                    ChangeAnimation(Walk, 0);
                    WeaponEquipted.ChangeAnimation(WeaponEquipted.Walk, 0);
                }
            }

            // The frame index maps into the grid by column and row. For example, Frame 6 with Pic
            // 4 gives column 2 and row 1.
            DrawRectangle = new Rectangle((Frame % Pic) * Width,
                                            (Frame / Pic) * Height,
                                            Width,
                                            Height);

            // The weapon reuses the hero's source rectangle, so its sheet must use the same grid
            // and frame size.
            WeaponEquipted.DrawRectangle = DrawRectangle;
        }

        /// <summary>
        /// Returns null when the item was used up or fully stored. Otherwise it returns the same
        /// item, possibly with a smaller Stack, for the caller to keep. Special items are
        /// recognised by comparing ToString() with the full type name.
        /// </summary>
        public Item PickUpItem(Item PickedItem)
        {
            if (PickedItem.ToString() == "MeltaTix.Heart")
            {
                PickedItem.UseItem(this);
                
                Storage.SoundPickUpGold.Play(Storage.SoundEffectVolume, 0, 0);

                return null;
            }
            else if (PickedItem.ToString() == "MeltaTix.Gold")
            {
                // Gold is only queued here. PlayerUpdate adds it to Gold one coin at a time.
                Interlocked.Add(ref AddingGold, PickedItem.GoldValue);
                Score += (PickedItem.GoldValue * 4);

                Storage.SoundPickUpGold.Play(Storage.SoundEffectVolume, 0, 0);

                return null;
            }
            else if (PickedItem.ToString() == "MeltaTix.ItemArrow")
            {
                Arrows += PickedItem.Stack;

                Storage.SoundPickUpGold.Play(Storage.SoundEffectVolume, 0, 0);

                // Arrows over the cap are dropped, and null is still returned.
                if (Arrows > MaxArrows)
                {
                    Arrows = MaxArrows;
                }

                return null;
            }

            // Stackable items first top up matching equipped slots, then matching bag slots. On
            // overflow the remainder stays in PickedItem.Stack and the search goes on. For
            // example, a slot at 8/10 receiving 5 ends at 10 and leaves 3 to place.
            if (PickedItem.MaxStack > 1)
            {
                for (int i = 0; i < Info.EquiptedItems.Length; i++)
                {
                    if (Info.EquiptedItems[i].item != null && Info.EquiptedItems[i].item.ToString() == PickedItem.ToString() && Info.EquiptedItems[i].item.MaxStack > Info.EquiptedItems[i].item.Stack)
                    {
                        Info.EquiptedItems[i].item.Stack += PickedItem.Stack;

                        Storage.SoundPickUpGold.Play(Storage.SoundEffectVolume, 0, 0);

                        if (Info.EquiptedItems[i].item.Stack > Info.EquiptedItems[i].item.MaxStack)
                        {
                            PickedItem.Stack = Info.EquiptedItems[i].item.Stack - Info.EquiptedItems[i].item.MaxStack;
                            Info.EquiptedItems[i].item.Stack = Info.EquiptedItems[i].item.MaxStack;
                            Info.EquiptedItems[i].UpdateStack();
                        }
                        else
                        {
                            Info.EquiptedItems[i].UpdateStack();
                            return null;
                        }
                    }
                }

                for (int i = 0; i < Info.AllItems.Length; i++)
                {
                    if (Info.AllItems[i].item != null && Info.AllItems[i].item.ToString() == PickedItem.ToString() && Info.AllItems[i].item.MaxStack > Info.AllItems[i].item.Stack)
                    {
                        Storage.SoundPickUpGold.Play(Storage.SoundEffectVolume, 0, 0);

                        Info.AllItems[i].item.Stack += PickedItem.Stack;
                        if (Info.AllItems[i].item.Stack > Info.AllItems[i].item.MaxStack)
                        {
                            PickedItem.Stack = Info.AllItems[i].item.Stack - Info.AllItems[i].item.MaxStack;
                            Info.AllItems[i].item.Stack = Info.AllItems[i].item.MaxStack;
                            Info.AllItems[i].UpdateStack();
                        }
                        else
                        {
                            Info.AllItems[i].UpdateStack();
                            return null;
                        }
                    }
                }
            }

            // Anything left over goes into the first empty bag slot. Returning PickedItem after
            // setting it to null yields null. A full bag returns the item unchanged.
            for (int i = 0; i < Info.AllItems.Length; i++)
            {
                if (Info.AllItems[i].item == null)
                {
                    PickedItem.Size = 1;
                    Info.AllItems[i].item = PickedItem;
                    PickedItem = null;

                    Storage.SoundPickUpGold.Play(Storage.SoundEffectVolume, 0, 0);
                    return PickedItem;
                }
            }
            return PickedItem;
        }

        #region Walking
        /// <summary>
        /// True while any of W, A, S or D is held. It also sets the feet animation to match.
        /// </summary>
        bool CheckIfWalking()
        {
            bool NewWalking;
            if (Input.CurrentKeyboardState.IsKeyDown(Keys.A) ||
                Input.CurrentKeyboardState.IsKeyDown(Keys.W) ||
                Input.CurrentKeyboardState.IsKeyDown(Keys.S) ||
                Input.CurrentKeyboardState.IsKeyDown(Keys.D))
            {
                NewWalking = true;
                Feet.IsAnimated = true;
            }
            else
            {
                NewWalking = false;
                Feet.IsAnimated = false;
            }
            return NewWalking;
        }

        /// <summary>
        /// Maps WASD to an angle in radians, with y pointing down: W is −π/2, W+A is −3π/4, W+D is
        /// −π/4, A is −π, A+S is 3π/4, S is π/2, S+D is π/4 and D is 0. Later blocks overwrite
        /// earlier ones, so W+S gives π/2 and A+D gives 0.
        /// </summary>
        void CalculateWalkingAngle()
        {
            float NewFootsAngle = 0;

            KeyboardState state = Input.CurrentKeyboardState;

            if (state.IsKeyDown(Keys.W))
            {
                if (!(state.IsKeyDown(Keys.A) || state.IsKeyDown(Keys.D)))
                {
                    NewFootsAngle = MathHelper.PiOver2 * -1;
                }
                if (state.IsKeyDown(Keys.A))
                {
                    NewFootsAngle = MathHelper.PiOver2 * -1 - MathHelper.PiOver2 / 2;
                }
                if (state.IsKeyDown(Keys.D))
                {
                    NewFootsAngle = MathHelper.PiOver2 * -1 + MathHelper.PiOver2 / 2;
                }
            }

            if (state.IsKeyDown(Keys.A) && !state.IsKeyDown(Keys.W))
            {
                if (!state.IsKeyDown(Keys.S))
                {
                    NewFootsAngle = MathHelper.Pi * -1;
                }
                if (state.IsKeyDown(Keys.S))
                {
                    NewFootsAngle = MathHelper.PiOver2 + MathHelper.PiOver4;
                }
            }

            if (state.IsKeyDown(Keys.S) && !state.IsKeyDown(Keys.A))
            {
                if (!state.IsKeyDown(Keys.D))
                {
                    NewFootsAngle = MathHelper.PiOver2;
                }
                if (state.IsKeyDown(Keys.D))
                {
                    NewFootsAngle = MathHelper.PiOver2 - MathHelper.PiOver4;
                }
            }
            if (state.IsKeyDown(Keys.D) && !state.IsKeyDown(Keys.W) && !state.IsKeyDown(Keys.S))
            {
                NewFootsAngle = 0;
            }

            Feet.Angle = NewFootsAngle;
        }
        #endregion

        /// <summary>
        /// Reacts only to fresh presses, meaning down now and up last frame. Priority runs Q, then
        /// E, then right click, then left click, so only one action starts per frame. Q and E use
        /// quick slots 0 and 1. Right and left click select weapon slots 1 and 0.
        /// </summary>
        void CheckAttack(GameTime gameTime)
        {
            MouseState CurrentMouseState = Input.CurrentMouseState;
            MouseState PreviousMouseState = Input.PreviousMouseState;

            if (Input.CurrentKeyboardState.IsKeyDown(Keys.Q) && Input.PreviousKeyboardState.IsKeyUp(Keys.Q))
            {
                if (Info.EquiptedItems[0].item != null)
                    Info.EquiptedItems[0].UseItem(this);
            }
            else if (Input.CurrentKeyboardState.IsKeyDown(Keys.E) && Input.PreviousKeyboardState.IsKeyUp(Keys.E))
            {
                if (Info.EquiptedItems[1].item != null)
                    Info.EquiptedItems[1].UseItem(this);

            }
            else if ((CurrentMouseState.RightButton == ButtonState.Pressed && PreviousMouseState.RightButton == ButtonState.Released) && (Info.EquiptedWeapon[1].weapon != null))
            {
                // The weapon is switched even if StartAttacking then refuses the attack.
                WeaponEquipted = Info.EquiptedWeapon[1].weapon;
                StartAttacking();
            }
            else if ((CurrentMouseState.LeftButton == ButtonState.Pressed && PreviousMouseState.LeftButton == ButtonState.Released) && (Info.EquiptedWeapon[0].weapon != null))
            {
                WeaponEquipted = Info.EquiptedWeapon[0].weapon;
                StartAttacking();
            }
        }

        /// <summary>
        /// Energy cost is damage / (stamina/5 + 3). For example, melee 7 with stamina 3 costs 7 /
        /// 3.6 ≈ 1.94. The attack starts only if the cost is strictly below EP, and a bow also
        /// needs at least one arrow. No energy is taken here; ReleasingAttack deducts the same
        /// amount.
        /// </summary>
        void StartAttacking()
        {
            float OnAttackEnergyCost = 0;
            bool OkToAttack = true;

            WeaponEquipted.Position = Position;
            switch (WeaponEquipted.WeaponType)
            {
                case Weapon.WeaponTypes.Bow:
                    OnAttackEnergyCost = getTotalRangedDamage() / (getTotalStamina() / 5 + 3);
                    if (Arrows < 1)
                        OkToAttack = false;
                    break;
                case Weapon.WeaponTypes.Knives:
                    OnAttackEnergyCost = getTotalMeleeDamage() / (getTotalStamina() / 5 + 3);
                    break;
                case Weapon.WeaponTypes.Sword:
                    OnAttackEnergyCost = getTotalMeleeDamage() / (getTotalStamina() / 5 + 3);
                    break;
                case Weapon.WeaponTypes.Axe:
                    OnAttackEnergyCost = getTotalMeleeDamage() / (getTotalStamina() / 5 + 3);
                    break;
                case Weapon.WeaponTypes.Spear:
                    OnAttackEnergyCost = getTotalMeleeDamage() / (getTotalStamina() / 5 + 3);
                    break;
                case Weapon.WeaponTypes.Staff:
                    OnAttackEnergyCost = getTotalMeleeDamage() / (getTotalStamina() / 5 + 3);
                    break;
            }

            if (OnAttackEnergyCost < EP && OkToAttack)
            {
                Frame = 0;
                CurrentState = State.Charge;
                WeaponEquipted.ChangeAnimation(WeaponEquipted.Use, WeaponEquipted.AttackSpeed);
                switch (WeaponEquipted.WeaponType)
                {
                    case Weapon.WeaponTypes.Bow:
                        ChangeAnimation(AttackBow, WeaponEquipted.AttackSpeed);
                        Storage.BowPull.Play(Storage.SoundEffectVolume, 0, 0);

                        CurrentState = State.Charge;
                        break;
                    case Weapon.WeaponTypes.Knives:
                        ChangeAnimation(AttackKnives, WeaponEquipted.AttackSpeed);
                        break;
                    case Weapon.WeaponTypes.Sword:
                        ChangeAnimation(AttackSword, WeaponEquipted.AttackSpeed);
                        break;
                    case Weapon.WeaponTypes.Axe:
                        ChangeAnimation(AttackAxe, WeaponEquipted.AttackSpeed);
                        break;
                    case Weapon.WeaponTypes.Spear:
                        ChangeAnimation(AttackAxe, WeaponEquipted.AttackSpeed);
                        break;
                    case Weapon.WeaponTypes.Staff:
                        ChangeAnimation(AttackAxe, WeaponEquipted.AttackSpeed);
                        break;
                }
            }
            else
            { }
        }
        /// <summary>
        /// A release of either button ends the charge. Bows go straight to Damage so their frames
        /// run on to the release frame; melee weapons enter Attack.
        /// </summary>
        void CheckAttackRelease()
        {
            MouseState CurrentMouseState = Input.CurrentMouseState;
            MouseState PreviousMouseState = Input.PreviousMouseState;

            if ((CurrentMouseState.RightButton == ButtonState.Released && PreviousMouseState.RightButton == ButtonState.Pressed) || (CurrentMouseState.LeftButton == ButtonState.Released && PreviousMouseState.LeftButton == ButtonState.Pressed))
            {
                CurrentState = State.Attack;
                if (WeaponEquipted.WeaponType == Weapon.WeaponTypes.Bow)
                {
                    CurrentState = State.Damage;
                }
            }
        }

        /// <summary>
        /// Produces the effect of a charged attack. A bow creates an arrow once the pull passes
        /// frame 7. A melee weapon hits every enemy that passes the range and angle check and
        /// always sets the state back to Attack. Both paths deduct the same energy formula used in
        /// StartAttacking.
        /// </summary>
        public void ReleasingAttack(List<Shot> AllShots, List<Enemy> AllEnemies)
        {
            switch (WeaponEquipted.WeaponType)
            {
                case Weapon.WeaponTypes.Bow:
                    if (Frame > 7)
                    {
                        
                        Arrow NewArrow = new Arrow();
                        // Arrow power is (ranged + weapon damage) × 1.5. For example, (7 + 5) ×
                        // 1.5 = 18, doubled on a critical hit.
                        NewArrow.Power = (getTotalRangedDamage() + WeaponEquipted.Damage) * 1.5f;

                        NewArrow.Gfx = WeaponEquipted.GfxShot;
                        NewArrow.Position = Position;
                        NewArrow.StartPos = Position;
                        NewArrow.Angle = Angle;

                        // Random.Next(0, 100) returns 0 to 99, so a total critical chance of 5
                        // gives a 5% chance.
                        if (Storage.random.Next(0, 100) < getTotalCriticalChance())
                            NewArrow.Power *= 2;

                        AllShots.Add(NewArrow);

                        lock (this) EP -= getTotalRangedDamage() / (getTotalStamina()/5 + 3);
                        Frame = 9;
                        CurrentState = State.Recharge;
                        Storage.BowRelease.Play(Storage.SoundEffectVolume, 0, 0);
                        Arrows--;
                    }
                    break;
                default:
                    // Melee hits are applied only outside interior maps. The swing, sound and
                    // energy cost below still apply inside one.
                    if (GameOn.map.InsideMap == null)
                    {
                        for (int i = 0; i < AllEnemies.Count(); i++)
                        {
                            if (CheckDistanceAndAngle(this, AllEnemies[i].Position, (int)AllEnemies[i].Radie + WeaponEquipted.AttackRange, MathHelper.PiOver4))
                            {
                                // For example, (7 + 5) × 1.5 = 18. A staff halves that to 9 and
                                // adds the total magic damage. The local MagicDamage hides the
                                // field of the same name.
                                float FullDamage = (getTotalMeleeDamage() + WeaponEquipted.Damage) * 1.5f;
                                float MagicDamage = 0;
                                if (WeaponEquipted.WeaponType == Weapon.WeaponTypes.Staff)
                                {
                                    FullDamage /= 2;
                                    MagicDamage = getTotalMagicDamage();

                                    MagicEffect effect = new MagicEffect();
                                    effect.LoadGraphics();
                                    effect.Position = AllEnemies[i].Position;
                                    GameOn.AllEffects.Add(effect);
                                }

                                if (Storage.random.Next(0, 100) < getTotalCriticalChance())
                                    AllEnemies[i].DamageCharacter(FullDamage * 2, MagicDamage, (float)Math.Atan2((AllEnemies[i].Position.Y - Position.Y), (AllEnemies[i].Position.X - Position.X)));
                                else
                                    AllEnemies[i].DamageCharacter(FullDamage, MagicDamage, (float)Math.Atan2((AllEnemies[i].Position.Y - Position.Y), (AllEnemies[i].Position.X - Position.X)));

                                // Apply knock back
                                AllEnemies[i].Direction += AllEnemies[i].Push(Angle, 0.15f);

                                AllEnemies[i].UpdateHealthBar();
                                // A hit enemy turns on the hero and treats its current position as
                                // its new spawn point.
                                AllEnemies[i].Target = this;
                                AllEnemies[i].SpawnPoint = AllEnemies[i].Position;
                            }
                        }
                    }
                    CurrentState = State.Attack;
                    Storage.Sweap.Play(Storage.SoundEffectVolume, 0, 0);
                    lock (this) EP -= getTotalMeleeDamage() / (getTotalStamina()/5 + 3);
                    
                    break;
            }

        }

        /// <summary>
        /// Left click selects spell slot 0 and right click selects slot 1. Left wins when both are
        /// pressed in the same frame.
        /// </summary>
        void CheckIfCastSpell(GameTime gameTime)
        {
            if (Input.CurrentMouseState.LeftButton == ButtonState.Pressed && Input.PreviousMouseState.LeftButton == ButtonState.Released && Info.EquiptedSpells[0].spell != null)
            {
                SpellEquipted = Info.EquiptedSpells[0].spell;
                StartCastingSpell();
            }
            else if (Input.CurrentMouseState.RightButton == ButtonState.Pressed && Input.PreviousMouseState.RightButton == ButtonState.Released && Info.EquiptedSpells[1].spell != null)
            {
                SpellEquipted = Info.EquiptedSpells[1].spell;
                StartCastingSpell();
            }
        }

        /// <summary>
        /// Unlike attacks, the cost check is inclusive, so a spell costing exactly EP can start. No
        /// energy is deducted here.
        /// </summary>
        public void StartCastingSpell()
        {
            if (SpellEquipted.EnergyCost(this) <= EP)
            {
                Frame = 0;
                CurrentState = State.SpellCast;

                switch (SpellEquipted.SpellType)
                {
                    case Spell.SpellTypes.Target:
                        ChangeAnimation(MagicCastTarget, 0);
                        break;
                    case Spell.SpellTypes.TargetHold:
                        ChangeAnimation(MagicCastTarget, 0);
                        break;
                    case Spell.SpellTypes.Global:
                        ChangeAnimation(MagicCastGlobal, 0);
                        break;
                }
            }
            else
            { }
        }

        /// <summary>
        /// A cast goes to SpellDamage only once the cast animation reaches frame 4. Normally both
        /// buttons must also be up, but TargetHold spells go to SpellDamage at frame 4 even while a
        /// button is held.
        /// </summary>
        void CheckSpellRelease()
        {
            if ((Input.CurrentMouseState.LeftButton != ButtonState.Pressed && Input.CurrentMouseState.RightButton != ButtonState.Pressed))
            {
                if (Frame >= 4)
                    CurrentState = State.SpellDamage;
            }
            if (SpellEquipted.SpellType == Spell.SpellTypes.TargetHold && Frame >= 4)
            {
                CurrentState = State.SpellDamage;
            }
        }

        /// <summary>
        /// Target and Global spells are used once and ended at once. TargetHold spells are used on
        /// every call and end only when both mouse buttons are up.
        /// </summary>
        public void ReleaseSpell(GameTime gameTime, List<Shot> AllShots, List<AOE> AllAOE, List<Enemy> AllEnemies)
        {
            SpellEquipted.Use(gameTime, AllShots, AllAOE, this);

            if (SpellEquipted.SpellType == Spell.SpellTypes.Global || SpellEquipted.SpellType == Spell.SpellTypes.Target)
            {
                SpellEquipted.EndSpell(this);
            }
            else if ((Input.CurrentMouseState.LeftButton == ButtonState.Released && Input.CurrentMouseState.RightButton == ButtonState.Released))
            {
                SpellEquipted.EndSpell(this);
            }
        }
        /// <summary>
        /// Each MagicShieldBuff absorbs damage first, using its Duration as shield points, before
        /// armour applies. For example, Duration 10 against Damage 15 leaves Damage 5 and Duration
        /// 0. A hit fully absorbed returns early with no HP loss and no blood.
        /// </summary>
        public override void DamageCharacter(float Damage, float MagicDamage, float angle)
        {
            lock (this)
            {
                for (int i = 0; i < AllBuffs.Count; i++)
                {
                    if (AllBuffs[i].ToString() == "MeltaTix.MagicShieldBuff")
                    {
                        IceSplitterEffect splitter = new IceSplitterEffect();
                        splitter.LoadGraphics();
                        splitter.ObjectColor = new Color(92, 184, 255, 255);
                        // Places the shard effect half the shield's drawn width back along the hit
                        // angle.
                        splitter.Position = Position - new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)) * AllBuffs[i].Size * AllBuffs[i].Gfx.Width / 2;
                        GameOn.AllEffects.Add(splitter);
                    
                        MagicShieldBuff Buff = (MagicShieldBuff)AllBuffs[i];

                        Buff.Duration -= (int)Damage;

                        if (Buff.Duration < 0)
                        {
                            Damage = -Buff.Duration;
                            Buff.Duration = 0;
                        }
                        else Damage = 0;

                        Buff.Duration -= (int)MagicDamage;

                        if (Buff.Duration >= 0)
                            MagicDamage = 0;
                        else
                        {
                            MagicDamage = -Buff.Duration;
                            Buff.Duration = 0;
                        }


                        // Brightness follows the remaining shield: Duration × 200 / Max + 55 gives
                        // 55 to 255 in integer arithmetic. For example, 50 of 100 gives 155.
                        Buff.ObjectColor.A = Buff.ObjectColor.R = Buff.ObjectColor.G = Buff.ObjectColor.B = (byte)((Buff.Duration * 200 / Buff.Max) + 55);

                        if (Damage == 0 && MagicDamage == 0)
                            return;
                    }
                }
            }

            // Armour divides the doubled damage. For example, 5 damage against total armour 3
            // costs 10 / 6 ≈ 1.67 HP.
            HP -= (Damage * 2) / (getTotalArmor() + 3);
            HP -= (MagicDamage * 2) / (getTotalMagicArmor() + 3);

            // Death clears IsAlive, which ends the PlayerUpdate loop and starts its fade.
            if (HP < 1)
            {
                IsAlive = false;
                HP = 0;
                Info.Health.Update((int)HP, (int)HPMax);
                ObjectColor.A = 0;
            }

            // Blood is spawned for every hit that gets past the shields, including the killing
            // one.
            Blood blood = new Blood();
            blood.LoadGraphics();
            blood.Position = Position;
            blood.Angle = angle;
            GameOn.AllEffects.Add(blood);
        }

        /// <summary>
        /// Inside an interior map, the new position is clamped into its rectangle with a 40-unit
        /// margin at the top. The bottom clamp is skipped while Rect overlaps ExitRect, so the hero
        /// can walk out through the door. Once Rect no longer touches the interior, the hero is
        /// back outdoors.
        /// </summary>
        public override Vector2 MoveCharacter(GameTime gameTime, float MovingAngle, List<Enemy> AllEnemies, List<ObjectTile> AllTiles, List<Ally> Allies)
        {
            Vector2 NewPosition = base.MoveCharacter(gameTime, MovingAngle, AllEnemies, AllTiles, Allies);

            if (GameOn.map.InsideMap != null)
            {
                Rectangle MapRect = GameOn.map.InsideMap.MapRect;
                if (NewPosition.X + Radie > MapRect.X + MapRect.Width)
                    NewPosition.X = MapRect.X + MapRect.Width - Radie;
                if (NewPosition.X - Radie < MapRect.X)
                    NewPosition.X = MapRect.X + Radie;
                if (NewPosition.Y + Radie > MapRect.Y + MapRect.Height && !Rect.Intersects(GameOn.map.ExitRect))
                    NewPosition.Y = MapRect.Y + MapRect.Height - Radie;
                if (NewPosition.Y - Radie < MapRect.Y + 40)
                    NewPosition.Y = MapRect.Y + Radie + 40;

                if (!MapRect.Intersects(Rect))
                {
                    // On leaving, the interior's allies are suspended, the interior and exit
                    // rectangle are cleared, and the outdoor ally list is refreshed.
                    for (int i = 0; i < GameOn.map.InsideMap.AllAllies.Count; i++)
                    {
                        GameOn.map.InsideMap.AllAllies[i].SuspendAnimation();
                    }

                    GameOn.map.InsideMap = null;
                    GameOn.map.ExitRect = Rectangle.Empty;
                    Storage.SoundDoorClose.Play(Storage.SoundEffectVolume, 0, 0);

                    GameOn.map.UpdateAllies();
                }
            }
            return NewPosition;
        }

        /// <summary>
        /// Enters a building only from outdoors and only while Rect overlaps the tile's entrance.
        /// That entrance becomes the exit that lets the hero pass the bottom clamp in
        /// MoveCharacter.
        /// </summary>
        public override void OnEnter(EnterTile tile)
        {
            if (GameOn.map.InsideMap == null && Rect.Intersects(tile.EnterRect))
            {
                for (int i = 0; i < tile.map.AllAllies.Count; i++)
                {
                    tile.map.AllAllies[i].LoadGraphics();
                }
                GameOn.map.InsideMap = tile.map;
                GameOn.map.ExitRect = tile.EnterRect;

                Storage.SoundDoorOpen.Play(Storage.SoundEffectVolume,0,0);
                GameOn.map.UpdateAllies();
            }
        }

        /// <summary>
        /// Swimming hides the weapon, so it is put back on its walk animation when leaving the
        /// water.
        /// </summary>
        public override void ReturnFromWater()
        {
            base.ReturnFromWater();
            WeaponEquipted.ChangeAnimation(WeaponEquipted.Walk, 0);
        }
    }
}
