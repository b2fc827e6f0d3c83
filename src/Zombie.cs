/*
 * Defines a zombie enemy. LoadGraphics sets its combat stats, animations and sounds, then starts
 * it in its walk animation. Dropp rolls a random loot item at the zombie's position, and every
 * roll yields an item.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Windows;

namespace MeltaTix
{
    class Zombie:Enemy
    {
        public override void LoadGraphics()
        {

            MeleeKnockBack = 0.1f;


            Experiance = 3;
            AttackSpeed = 10;

            MovementSpeed = 0.07f;
            // Animation speed is derived from movement speed: 0.07 * 60 = 4.2, truncated to 4.
            AnimationSpeed =(int) (MovementSpeed * 60f);
            TurnAngleSpeed = 0.0015f;
            Angle =0;
            Damage = 10;
            Armor = 4;
            MagicArmor = 3;
            HPMax = 10;
            Radie = 15;
            Sight = 300;

            // Gives an attack range of 37.
            AttackRange = 36+1;

            // HP is filled only after HPMax is set, so the zombie starts at full health.
            HP = HPMax;
            Walk = new Animation(Storage.TexEnemyZombie, 2, AnimationSpeed, true);
            Attack = new Animation(Storage.TexEnemyZombieAttacking, 3, AttackSpeed, false);

            DeathSound = Storage.ZombieDeath;
            DamageSound = Storage.SoundStrikeFlesh;

            // The walk animation must exist before it is selected, so this runs after both
            // animations are built.
            ChangeAnimation(Walk, 0);


            DamageFrame = 6;
            // The base call comes last, after all zombie values are set.
            base.LoadGraphics();
        }

        public override Item Dropp()
        {

            // Next(1, 100) excludes 100, so dice runs from 1 to 99.
            int dice = new Random().Next(1, 100);
            Item item = null;

            // Over 99 outcomes: 71-99 (29) arrows, 41-70 (30) gold, 21-40 (20) knives, 11-20 (10)
            // bow. Then 7-10 (4) armor, 4-6 (3) boots and 1-3 (3) gloves, so item is never null on
            // return.
            if (dice > 70)
            {
                item = new ItemArrow();
                item.Size = 0.5f;
                // Position is a Vector2 struct, so the item gets its own copy of the zombie's
                // position.
                item.Position = this.Position;
            }
            else if (dice > 40)
            {
                item = new Gold();
                item.Size = 0.5f;
                item.Position = this.Position;
                // The gold amount is 7 to 14, since the upper bound is exclusive.
                item.GoldValue = new Random().Next(7, 15);
            }
            else if (dice > 20)
            {
                item = new KnivesSmall();
                item.Size = 0.5f;
                item.Position = this.Position;
                // The equipment drops set IsAnimated to false, while the arrow and gold branches
                // leave it unchanged.
                item.IsAnimated = false;
            }
            else if (dice > 10)
            {
                item = new BowWood();
                item.Size = 0.5f;
                item.Position = this.Position;
                item.IsAnimated = false;
            }

            else if (dice > 6)
            {
                item = new ArmorLeather();
                item.Size = 0.5f;
                item.Position = this.Position;
                item.IsAnimated = false;
            }
            else if (dice > 3)
            {
                item = new BootsLeather();
                item.Size = 0.5f;
                item.Position = this.Position;
                item.IsAnimated = false;
            }
            else
            {
                item = new GlovesLeather();
                item.Size = 0.5f;
                item.Position = this.Position;
                item.IsAnimated = false;
            }

            return item;
        }
    }
}
