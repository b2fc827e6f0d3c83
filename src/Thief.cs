/*
 * Sets up the thief hero. The constructor gives starting health, energy and per-stat multipliers,
 * GetBaseStat sets base stats, and LoadGraphics loads the body animations and prepares the
 * equipped weapon slots. StartNewCharacter hands out starting knives in weapon slot 0 before the
 * base setup runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MeltaTix
{
    /// <summary>
    ///     This is the class that handle the player hero and its animation.
    /// </summary>
    internal class Thief : Hero
    {
        public Thief()
        {
            HPMax = 40;
            HP = 40;

            EPMax = 40;
            EP = 40;

            MovementSpeed = 0.1f;
            MeleeDamagePlus = 1.2f;
            ArmorPlus = 1.1f;
            RangedDamagePlus = 1.2f;
            MovementSpeedPlus = 1.3f;
            StaminaPlus = 1.3f;
            MagicDamagePlus = 0.7f;
            MagicControlPlus = 0.7f;
            MagicArmorPlus = 0.8f;
            EPRegPlus = 1f;
        }

        public override void LoadGraphics()
        {
            // Only the walk, knife attack and feet textures come from the Thief folder; the other
            // animations reuse Ranger textures.
            Walk = new Animation(Storage.Content.Load<Texture2D>(@"Characters\Thief\Walk"), 2, 7, true);
            Block = new Animation(Storage.Content.Load<Texture2D>(@"Characters\Ranger\Block"), 2, 17, false);
            AttackBow = new Animation(Storage.Content.Load<Texture2D>(@"Characters\Ranger\AttackBow"), 4, 1, false);
            AttackKnives = new Animation(Storage.Content.Load<Texture2D>(@"Characters\Thief\AttackKnives"), 4, 1, false);
            MagicCharge = new Animation(Storage.Content.Load<Texture2D>(@"Characters\Ranger\MagicCharge"), 2, 6, true);
            MagicCastTarget = new Animation(Storage.Content.Load<Texture2D>(@"Characters\Ranger\MagicTargetCast"), 3, 10, false);
            AttackAxe = new Animation(Storage.Content.Load<Texture2D>(@"Characters\Ranger\AttackStaffAxeSpear"), 4, 1, false); // AxeSpear
            AttackSword = new Animation(Storage.Content.Load<Texture2D>(@"Characters\Ranger\AttackSword"), 4, 1, false);
            Feet.Gfx = Storage.Content.Load<Texture2D>(@"Characters\Thief\Feet");

            // Weapon slot 0 supplies the active weapon; for a new hero, StartNewCharacter puts
            // small knives there.
            WeaponEquipted = Info.EquiptedWeapon[0].weapon;
            Info.EquiptedWeapon[0].LoadGraphics();
            Info.EquiptedWeapon[1].LoadGraphics(); 

            Pic = 2;
            Feet.Pic = 2;
            Feet.AnimationSpeed = 7;
            AnimationSpeed = 7;
            Gfx = Walk.Gfx;

            Radie = 20;

            IsWalking = true;
            
            // Called last so the base setup sees the animations, frame and radius set above.
            base.LoadGraphics();
        }

        public override void StartNewCharacter()
        {
            // The knives are placed before base.StartNewCharacter so the base setup runs with them
            // already equipped.
            Info.EquiptedWeapon[0].weapon = new KnivesSmall();
       
            GetBaseStat();

            base.StartNewCharacter();

            // The start position is set after the base call, so this is the value in effect once
            // the method returns.
            Position = new Vector2(1120, 1250);
        }

        public override void GetBaseStat()
        {
            
            MeleeDamage = 4;
            Armor = 2;
            RangedDamage = 4;
            Stamina = 4;
            // Replaces the 0.1 movement speed from the constructor whenever base stats are loaded.
            MovementSpeed = 0.15f;
            MagicDamage = 2;
            MagicControl = 2;
            MagicArmor = 2;
            EPReg = 0.017f;
            CriticalChance = 10;
        }
	
    }
}
