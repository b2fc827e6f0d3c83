/*
 * A playable hero type that supplies its own stats, sprite sheets and starting gear on top of
 * Hero. The constructor fills the resource pools and sets every "Plus" multiplier to 1.
 * StartNewCharacter puts a Stick in weapon slot 0, applies the base stats from GetBaseStat, runs
 * the shared Hero setup and then places the hero. LoadGraphics reads weapon slot 0 and loads the
 * graphics of slots 0 and 1, so both slots must hold a weapon before it runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MeltaTix
{
    internal class Adventurer : Hero
    {
        public Adventurer()
        {

            MeleeKnockBack = 1.5f;
            HPMax = 40;
            HP = 40;
            EPMax = 40;
            EP = 40;
            // GetBaseStat later overwrites this with 0.12.
            MovementSpeed = 0.1f;
            MeleeDamagePlus = 1f;
            ArmorPlus = 1;
            RangedDamagePlus = 1;
            MovementSpeedPlus = 1;
            StaminaPlus = 1;
            MagicDamagePlus = 1;
            MagicControlPlus = 1;
            EPRegPlus = 1;
            MagicArmorPlus = 1;



        }
        public override void LoadGraphics()
        {
            Walk = new Animation(Storage.Content.Load<Texture2D>("Characters\\Adventurer\\Walk"), 2, 7, true);
            Swim = new Animation(Storage.Content.Load<Texture2D>("Characters\\Adventurer\\Swim"), 3, 9, true);
            Block = new Animation(Storage.Content.Load<Texture2D>("Characters\\Adventurer\\Block"), 2, 17, false);
            AttackBow = new Animation(Storage.Content.Load<Texture2D>("Characters\\Adventurer\\AttackBow"), 4, 1, false);
            AttackKnives = new Animation(Storage.Content.Load<Texture2D>("Characters\\Adventurer\\AttackKnives"), 4, 1, false);
            MagicCharge = new Animation(Storage.Content.Load<Texture2D>("Characters\\Adventurer\\MagicCharge"), 2, 6, true);
            MagicCastTarget = new Animation(Storage.Content.Load<Texture2D>("Characters\\Adventurer\\MagicTargetCast"), 3, 10, false);
            MagicCastGlobal = new Animation(Storage.Content.Load<Texture2D>("Characters\\Adventurer\\MagicGlobalCast"), 3, 10, false);
            AttackAxe = new Animation(Storage.Content.Load<Texture2D>("Characters\\Adventurer\\AttackStaffAxeSpear"), 4, 1, false);
            AttackSword = new Animation(Storage.Content.Load<Texture2D>("Characters\\Adventurer\\AttackSword"), 4, 1, false);
            
            Feet.Gfx = Storage.Content.Load<Texture2D>("Characters\\Adventurer\\Feet");
            // Slot 0 is the active weapon, so it must already be filled, for example by
            // StartNewCharacter's Stick.
            WeaponEquipted = Info.EquiptedWeapon[0].weapon;
            Info.EquiptedWeapon[0].LoadGraphics();
            Info.EquiptedWeapon[1].LoadGraphics();
            Pic = 2;
            Feet.Pic = 2;
            Feet.AnimationSpeed = 7;
            AnimationSpeed = 7;
            // The hero starts in the walking sprite sheet.
            Gfx = Walk.Gfx;
            Radie = 20;
            IsWalking = true;
            // The base call runs last, so every field set above is already in place when Hero's
            // own loading runs.
            base.LoadGraphics();
        }
        public override void StartNewCharacter()
        {
            // The weapon is assigned before the base call, so the shared setup already sees the
            // Stick.
            Info.EquiptedWeapon[0].weapon = new Stick();
            GetBaseStat();
            base.StartNewCharacter();

            // The position is set after base.StartNewCharacter, so this spot wins over anything
            // the shared setup assigns.
            Position = new Vector2(1120, 1250);
        }
        public override void GetBaseStat()
        {
            MeleeDamage = 3;
            Armor = 3;
            RangedDamage = 3; 
            // This replaces the 0.1 set in the constructor.
            MovementSpeed = 0.12f;
            Stamina = 3; 
            MagicDamage = 3; 
            MagicControl = 3; 
            MagicArmor = 3;
            EPReg = 0.017f;
            CriticalChance = 5;
        }
       
    }
}
