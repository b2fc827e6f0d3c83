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

            Random random = new Random();

            MovementSpeed = 0.07f;
            AnimationSpeed =(int) (MovementSpeed * 60f);
            TurnAngleSpeed = 0.0015f;
            Angle =0;
            Damage = 10;
            Armor = 4;
            MagicArmor = 3;
            HPMax = 10;
            Radie = 15;
            Sight = 300;

            AttackRange = 36+1;

            HP = HPMax;
            Walk = new Animation(Storage.TexEnemyZombie, 2, AnimationSpeed, true);
            Attack = new Animation(Storage.TexEnemyZombieAttacking, 3, AttackSpeed, false);

            DeathSound = Storage.ZombieDeath;
            DamageSound = Storage.SoundStrikeFlesh;

            ChangeAnimation(Walk, 0);


            DamageFrame = 6;
            base.LoadGraphics();
        }

        public override Item Dropp()
        {

            int dice = new Random().Next(1, 100);
            Item Temp = null;

            if (dice > 70)
            {
                Temp = new ItemArrow();
                Temp.Size = 0.5f;
                Temp.Position = this.Position;
            }
            else if (dice > 40)
            {
                Temp = new Gold();
                Temp.Size = 0.5f;
                Temp.Position = this.Position;
                Temp.GoldValue = new Random().Next(7, 15);
            }
            else if (dice > 20)
            {
                Temp = new KnivesSmall();
                Temp.Size = 0.5f;
                Temp.Position = this.Position;
                Temp.IsAnimated = false;
            }
            else if (dice > 10)
            {
                Temp = new BowWood();
                Temp.Size = 0.5f;
                Temp.Position = this.Position;
                Temp.IsAnimated = false;
            }

            else if (dice > 6)
            {
                Temp = new ArmorLeather();
                Temp.Size = 0.5f;
                Temp.Position = this.Position;
                Temp.IsAnimated = false;
            }
            else if (dice > 3)
            {
                Temp = new BootsLeather();
                Temp.Size = 0.5f;
                Temp.Position = this.Position;
                Temp.IsAnimated = false;
            }
            else
            {
                Temp = new GlovesLeather();
                Temp.Size = 0.5f;
                Temp.Position = this.Position;
                Temp.IsAnimated = false;
            }

            return Temp;
        }
    }
}
