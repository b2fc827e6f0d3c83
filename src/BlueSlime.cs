/*
 * Configures the blue slime enemy: LoadGraphics sets its combat stats, animations and sounds
 * before handing over to the base slime setup, and Dropp rolls a random loot item at the slime's
 * current position.
 */
using System;
using Microsoft.Xna.Framework;

namespace MeltaTix
{
    /// <summary>
    ///     Blue Slimes are weak but just as annoying as the others. 
    /// </summary>
    internal class BlueSlime : EnemySlime
    {
        public override void LoadGraphics()
        {
            MeleeKnockBack = 0.2f;
            Experiance = 4;
            AttackSpeed = 10;
            StandardMovementSpeed = MovementSpeed = 0.07f;
            // Animation speed follows movement speed: (int)(0.07 × 160) truncates 11.2 to 11.
            AnimationSpeed = (int) (MovementSpeed*160);
            TurnAngleSpeed = 0.0022f;
            Angle = 0;
            Damage = 10;
            Armor = 3;
            MagicArmor = 4;
            HPMax = 13;
            Radie = 25;
            Sight = 200;
            
            JumpDistance = 60;
            // Set after HPMax so the slime starts at full health, 13.
            HP = HPMax;
            Walk = new Animation(Storage.TexEnemyBlueSlime, 4, AnimationSpeed, true);
            Attack = new Animation(Storage.TexEnemyZombieAttacking, 3, AttackSpeed, false);
            DeathSound = Storage.SoundWaterSplash;
            DamageSound = Storage.SoundWaterSplash;
            ChangeAnimation(Walk, 0);

            base.LoadGraphics();
        }

        public override Item Dropp()
        {
            var random = new Random();
            Random Chance = new Random();
            // Next(1, 100) yields 1 to 99. Rolls of 81–99 (19 values) drop arrows, 41–80 (40
            // values) drop gold worth 4 to 9, and 1–40 drop nothing, so null is returned.
            int chance = Chance.Next(1, 100);
            Item item = null;

            if (chance > 80)
            {
                item = new ItemArrow();
                item.Size = 0.5f;
                item.Position = Position;
            }
            else if (chance > 40)
            {
                item = new Gold();
                item.Size = 0.5f;
                item.Position = Position;
                item.GoldValue = random.Next(4, 10);
            }

            return item;
        }
        
    }
}
