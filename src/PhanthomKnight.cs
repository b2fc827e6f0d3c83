/*
 * Defines an enemy knight whose stats, sounds and walk and attack animations are set in
 * LoadGraphics. UpdateDrawRectangle steps Frame on each call, reverses a non-looping animation at
 * its end, and maps Frame onto a square grid of Pic by Pic frames. Dropp picks a random loot item,
 * or none.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;

namespace MeltaTix
{
    class PhanthomKnight : Enemy
    {
        /// <summary>
        /// Set when a non-looping animation passes its last frame; while set, frames count down
        /// instead of up.
        /// </summary>
        bool Backwards = false;

        public override void LoadGraphics()
        {
            MeleeKnockBack = 0.2f;
            Experiance = 9;
            AttackSpeed = 15;
            MovementSpeed = 0.05f;
            // 0.05 times 220 gives an animation speed of 11.
            AnimationSpeed = (int)(MovementSpeed * 220f);
            TurnAngleSpeed = 0.0025f;
            DamageFrame = 11;
            Angle = 0;
            Damage = 13;
            Armor = 6;
            MagicArmor = 4;
            HPMax = 23;
            Radie = 25; Sight = 400;
            AttackRange = 55;
            // Must come after HPMax is assigned so the knight starts at full health.
            HP = HPMax;
            Walk = new Animation(Storage.TexEnemyPhanthomKnightWalk, 3, AnimationSpeed, true);
            Attack = new Animation(Storage.TexEnemyPhanthomKnightAttack, 4, AttackSpeed, false);
            ChangeAnimation(Walk);
            DeathSound = Storage.PhanthomKnightDeath;
            DamageSound = Storage.SoundStrikeMetal;
            base.LoadGraphics();
        }

        public override void UpdateDrawRectangle()
        {
            if (!Backwards)
                Frame++;
            else Frame--;
            switch (CurrentState)
            {

                case State.Attack: //Here it means attacking
                    {
                        // At frame 11 the swing sound plays and the state moves to Damage.
                        if (Frame == DamageFrame)
                        {
                            Storage.SoundSwoosh.Play(Storage.SoundEffectVolume, 0, 0);
                            CurrentState = State.Damage;
                        }

                        // Reached when a reversed attack counts back to zero while still in
                        // Attack; it returns to walking with forward playback.
                        if (Frame <= 0)
                        {
                            Frame = 0;
                            CurrentState = State.Nothing;
                            ChangeAnimation(Walk);
                            Backwards = false;
                        }
                        break;
                    }
            }
            // Frames run from 0 to Pic*Pic-1. At the end a looping animation wraps to 0, while a
            // non-looping one turns around and steps back to the last frame.
            if (Frame >= Pic * Pic)
            {

                if (IsLooping)
                    Frame = 0;
                else
                {

                    Backwards = true;
                    Frame--;
                }
            }
            // With Pic 4, frame 11 sits at column 3, row 2 of the sheet.
            DrawRectangle = new Rectangle(Frame % Pic * Width, (Frame / Pic) * Height, Width, Height);

        }

        public override Item Dropp()
        {
            // Next(1, 100) yields 1 to 99, so the bands below give 19 chances for an arrow, 27 for
            // gold, 3 each for iron armor, gloves and boots, 24 for a sword, and 20 for no item
            // (null).
            int i = new Random().Next(1, 100);
            Item item = null;
            if (i < 20)
            {
                item = new ItemArrow();                
                item.Size = 0.5f;
                item.Position = Position;
                return item;
            }
            if (i < 47)
            {
                item = new Gold();
                item.Size = 0.5f;
                item.Position = Position;
                item.GoldValue = new Random().Next(16, 30);
                return item;
            }
            if (i < 50)
            {
                item = new ArmorIron();
                item.Size = 0.5f;
                item.Position = Position;
                return item;
            }
            if (i < 53)
            {
                item = new GlovesIron();
                item.Size = 0.5f;
                item.Position = Position;
                return item;
            }
            if (i < 56)
            {
                item = new BootsIron();
                item.Size = 0.5f;
                item.Position = Position;
                return item;
            }
            if (i < 80)
            {
                item = new SwordSmall();
                item.Size = 0.5f;
                item.Position = Position;
                return item;
            }
            return item;
        }

    }
}
