/*
 * Sets up a spell-casting enemy with fixed stats, animations and sounds, and pairs it with a light
 * effect that follows it. LoadGraphics must run first, because Update, Draw, SuspendAnimation and
 * Dropp all use the Light it creates. Update copies the enemy's position to the light after the
 * base update. SuspendAnimation and Dropp mark the light as no longer alive. Dropp also rolls a
 * random item drop.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MeltaTix
{
    class ElementSpirit : Enemy
    {
        EffektLight Light;
        public override void LoadGraphics()
        {

            Experiance = 5;


            ObjectColor = new Color(150, 80, 150, 100);

            AttackSpeed = 12;

            MovementSpeed = 0.07f;

            // Derived from movement speed: (int)(0.07 * 60) = (int)4.2 = 4.
            AnimationSpeed = (int)(MovementSpeed * 60);

            TurnAngleSpeed = 0.002f;

            Angle = 0f;

            MagicDamage = 14;

            HPMax = 13;

            Radie = 20f;
            Sight = 300;
            AttackRange = 200;

            Armor = -1;
            MagicArmor = 6f;

            HP = HPMax;
            Melee = false;


            Walk = new Animation(Storage.TexEnemyElementSpiritWalk, 2, AnimationSpeed, true);
            Attack = new Animation(Storage.TexEnemyElementSpiritAttack, 4, AttackSpeed, false);

            DeathSound = Storage.ElementalSpiritDeath;
            DamageSound = Storage.SoundStrikeFlesh;

            ChangeAnimation(Walk, 0);


            Light = new EffektLight() { ObjectColor = ObjectColor };

            Light.ObjectColor = new Color(70, 0, 70, 0);
            Light.Size = 0.6f;
            Light.Speed = 66;
            // The light is loaded and its UpdateThread started before base.LoadGraphics runs.
            Light.LoadGraphics();
            Light.UpdateThread.Start();

            DamageFrame = 10;
            base.LoadGraphics();

        }
        public override void Update(GameTime gameTime, List<Enemy> AllEnemies, List<Shot> AllShots, List<ObjectTile> AllTiles, List<Ally> Allies)
        {
            base.Update(gameTime, AllEnemies, AllShots, AllTiles, Allies);

            Light.Position = Position;
            
        }
        public override void Draw(SpriteBatch spritebatch, Vector2 DrawOffset, float Zoom)
        {

            // The light is drawn before the enemy, so the enemy's sprite is issued after it in the
            // same batch.
            Light.Draw(spritebatch, DrawOffset, Zoom);
            
            base.Draw(spritebatch, DrawOffset, Zoom);
        }

        public override void SuspendAnimation()
        {
            base.SuspendAnimation();
            Light.IsAlive = false;
        }
        public override Item Dropp()
        {
            Light.IsAlive = false;

            // Next(1, 100) yields 1 to 99. Values 1–29 drop an arrow (29 values), 30–59 drop gold
            // (30), 60–79 drop a refresh stone (20), and 80–99 drop nothing (20).
            int rnd = new Random().Next(1, 100);
            Item i = null;
            if (rnd < 30)
            {
                i = new ItemArrow();
                i.Size = 0.5f;
                i.Position = Position;
            }
            else if (rnd < 60)
            {
                i = new Gold();
                i.Size = 0.5f;
                i.Position = Position;
                // Gold value ranges from 14 to 22, because the upper bound is exclusive.
                i.GoldValue = new Random().Next(14, 23);
            }
            else if (rnd < 80)
            {
                i = new ItemRefreshStone();
                i.Size = 0.5f;
                i.Position = Position;
            }

            return i;
        }
    }
}
