/*
 * Holds textures, one song and sound effects in static fields, so any class can reach them without
 * passing references, and fills them in one pass through LoadGameData. Content must be given a
 * ContentManager before LoadGameData runs, because every load goes through it. Until that call
 * finishes, the asset fields and the random generator are still null. LoadGameData also sets the
 * font on Dialog and creates the shared Random, which the SoundWater property uses to pick one of
 * four water sounds. SoundEffectVolume is a plain setting field that starts at 1.0f.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

/************************************************************************************************************/
//This class will be filled with static variables and functions loading all our images,
//sounds, tools etc.
//This class will be used whereever we wish to use any of its variables.
/************************************************************************************************************/


namespace MeltaTix
{
    /// <summary>
    /// All members are static, so their values are shared by every caller and last for the life of
    /// the process rather than belonging to an instance.
    /// </summary>
    class Storage
    {
        /// <summary>
        /// Must be assigned before LoadGameData or EvolveButton.LoadGraphics is called, since every
        /// Load call goes through it. ContentManager caches assets by name, so loading the same
        /// name again returns the object already loaded instead of reading the file anew.
        /// </summary>
        public static ContentManager Content;
        //Normal randomization class
        public static Random random;

        /// <summary>
        /// Each texture field is filled by one Content.Load call in LoadGameData and stays null
        /// until then. Field names do not always match asset names, so check the load call for the
        /// actual path before renaming anything.
        /// </summary>
        public static Texture2D TexCheckBoxBackground;
        public static Texture2D TexBar;
        public static Texture2D TexBarBackround;
        public static Texture2D TexBlood;
        public static Texture2D TexIceSplitterEffect;
        public static Texture2D TexMagicEffect;
        public static Texture2D TexHealBuff;
        public static Texture2D TexMagicCircle;
        public static Texture2D TexMagicLight;
        public static Texture2D TexArrowShot;
        public static Texture2D TexIceShard;
        public static Texture2D TexExplotion;
        public static Texture2D TexCure;
        public static Texture2D TexMagicShield;
        /// <summary>
        /// Enemy textures come from the Characters folder. Most enemies have separate walk and
        /// attack textures; the wolf has a third charge texture, and the slime has only one.
        /// </summary>
        public static Texture2D TexEnemyElementSpiritAttack;
        public static Texture2D TexEnemyElementSpiritWalk;
        public static Texture2D TexEnemyPhanthomKnightAttack;
        public static Texture2D TexEnemyPhanthomKnightWalk;
        public static Texture2D TexEnemyZombie;
        public static Texture2D TexEnemyZombieAttacking;
        public static Texture2D TexEnemyWolfAttack;
        public static Texture2D TexEnemyWolfWalk;
        public static Texture2D TexEnemyWolfCharge;
        public static Texture2D TexEnemyBlueSlime;
        /// <summary>
        /// Item icons such as arrows, bottles, gold and the heart all load from the Icons folder.
        /// </summary>
        public static Texture2D TexIconArrows;
        public static Texture2D TexIconBottleEmpty;
        public static Texture2D TexIconBottleWater;
        public static Texture2D TexIconGoldSack;
        public static Texture2D TexIconHeart;
        /// <summary>
        /// Each weapon from here on has four textures in the same order: an icon from the Icons
        /// folder, then attack, block and walk images from the Items folder, as the loads in
        /// LoadGameData show.
        /// </summary>
        public static Texture2D TexIconBowWood;
        public static Texture2D TexAttackBowWood;
        public static Texture2D TexBlockBowWood;
        public static Texture2D TexWalkBowWood;
        public static Texture2D TexIconBowRapid;
        public static Texture2D TexAttackBowRapid;
        public static Texture2D TexBlockBowRapid;
        public static Texture2D TexWalkBowRapid;
        public static Texture2D TexIconBowElven;
        public static Texture2D TexAttackBowElven;
        public static Texture2D TexBlockBowElven;
        public static Texture2D TexWalkBowElven;
        public static Texture2D TexIconAxeIron;
        public static Texture2D TexAttackAxeIron;
        public static Texture2D TexBlockAxeIron;
        public static Texture2D TexWalkAxeIron;
        public static Texture2D TexIconStick;
        public static Texture2D TexAttackStick;
        public static Texture2D TexBlockStick;
        public static Texture2D TexWalkStick;
        public static Texture2D TexIconSpearHunting;
        public static Texture2D TexAttackSpearHunting;
        public static Texture2D TexBlockSpearHunting;
        public static Texture2D TexWalkSpearHunting;
        public static Texture2D TexIconKnivesSmall;
        public static Texture2D TexAttackKnivesSmall;
        public static Texture2D TexBlockKnivesSmall;
        public static Texture2D TexWalkKnivesSmall;
        public static Texture2D TexIconDaggersIron;
        public static Texture2D TexAttackDaggersIron;
        public static Texture2D TexBlockDaggersIron;
        public static Texture2D TexWalkDaggersIron;
        public static Texture2D TexIconSwordSmall;
        public static Texture2D TexAttackSwordSmall;
        public static Texture2D TexBlockSwordSmall;
        public static Texture2D TexWalkSwordSmall;
        public static Texture2D TexIconSwordMaster;
        public static Texture2D TexAttackSwordMaster;
        public static Texture2D TexBlockSwordMaster;
        public static Texture2D TexWalkSwordMaster;
        public static Texture2D TexIconStaffWood;
        public static Texture2D TexAttackStaffWood;
        public static Texture2D TexBlockStaffWood;
        public static Texture2D TexWalkStaffWood;
        public static Texture2D TexIconStaffOld;
        public static Texture2D TexAttackStaffOld;
        public static Texture2D TexBlockStaffOld;
        public static Texture2D TexWalkStaffOld;
        public static Texture2D TexIconStaffMoon;
        public static Texture2D TexAttackStaffMoon;
        public static Texture2D TexBlockStaffMoon;
        public static Texture2D TexWalkStaffMoon;
        /// <summary>
        /// Armor, gloves and boots have only icon textures; no Items-folder images are loaded for
        /// them.
        /// </summary>
        public static Texture2D TexIconArmorShirt;
        public static Texture2D TexIconArmorLeather;
        public static Texture2D TexIconArmorIron;
        public static Texture2D TexIconArmorPlate;
        public static Texture2D TexIconGlovesSimple;
        public static Texture2D TexIconGlovesLeather;
        public static Texture2D TexIconGlovesIron;
        public static Texture2D TexIconGlovesPlate;
        public static Texture2D TexIconBootsSimple;
        public static Texture2D TexIconBootsLeather;
        public static Texture2D TexIconBootsIron;
        public static Texture2D TexIconBootsPlate;
        public static Texture2D TexIconRefreshStone;

        /// <summary>
        /// Loaded as a Song rather than a SoundEffect, so it is played through MediaPlayer and not
        /// through sound effect instances.
        /// </summary>
        public static Song BackroundMusic;

        /// <summary>
        /// Each sound effect is loaded once in LoadGameData. Through ContentManager caching, every
        /// caller plays the same shared SoundEffect object.
        /// </summary>
        public static SoundEffect BowPull;
        public static SoundEffect BowRelease;
        public static SoundEffect Sweap;
        public static SoundEffect ZombieDeath;
        public static SoundEffect ElementalSpiritDeath;
        public static SoundEffect PhanthomKnightDeath;
        public static SoundEffect SoundStrikeMetal;
        public static SoundEffect SoundStrikeFlesh;
        public static SoundEffect SoundPickUpGold;
        public static SoundEffect SoundSwoosh;
        public static SoundEffect SoundExplosion;
        public static SoundEffect SoundFireBall;
        public static SoundEffect SoundCure;
        public static SoundEffect SoundButtonClick;
        public static SoundEffect SoundButtonHover;
        public static SoundEffect SoundWaterSplash;
        public static SoundEffect SoundDoorClose;
        public static SoundEffect SoundDoorOpen;

        /// <summary>
        /// The four water sound variants. The array exists from type initialization, but its slots
        /// are null until the end of LoadGameData fills them in order 0 to 3. It is private, so
        /// callers reach the sounds only through SoundWater.
        /// </summary>
        private static SoundEffect[] WaterList = new SoundEffect[4];

        /// <summary>
        /// Each read makes a new random pick, so two reads in a row may return different sounds.
        /// Store the result if the same sound is needed twice.
        /// </summary>
        public static SoundEffect SoundWater
        {
            get
            {
                // Random.Next excludes its upper bound, so Next(0, 4) yields 0, 1, 2 or 3, exactly
                // the valid indexes of WaterList; if the array size changes, this bound must
                // change with it. random is created only in LoadGameData, so reading this property
                // earlier throws a NullReferenceException.
                return WaterList[random.Next(0, 4)];
            }
        }

        //This function will be called when starting a new game session to get all
        //images and sound ready for use.
        public static void LoadGameData()
        {
            // This runs first, so Dialog's font is ready even if a later asset load fails. Because
            // Dialog.font is a static field on another class, this method also initializes part of
            // Dialog and depends on Content being set.
            Dialog.font = Content.Load<SpriteFont>("MenuFont");
            // A new Random is created on every call, seeded from the system clock by the default
            // constructor. Calling LoadGameData again replaces the generator that SoundWater uses.
            random = new Random();

            // Loads run one after another. If an asset is missing, Content.Load throws a
            // ContentLoadException and every field after that point keeps its previous value,
            // which on the first call means null.
            TexCheckBoxBackground = Content.Load<Texture2D>("Backrounds\\CheckBox");
            TexBar = Content.Load<Texture2D>("Icons\\Bar");
            TexBarBackround = Content.Load<Texture2D>("Icons\\BarBackround");
            TexIceSplitterEffect = Content.Load<Texture2D>("Buff\\IceSplitter");
            TexMagicEffect = Content.Load<Texture2D>("Buff\\MagicEffect");
            TexBlood = Content.Load<Texture2D>("Buff\\Blood");
            TexHealBuff = Content.Load<Texture2D>("Buff\\HealBuff");
            TexMagicCircle = Content.Load<Texture2D>("Buff\\MagicCircle");
            TexMagicLight = Content.Load<Texture2D>("Buff\\MagicLight");
            // The field name TexArrowShot reverses the asset name ShotArrow, so a search for one
            // will not find the other.
            TexArrowShot = Content.Load<Texture2D>("Buff\\ShotArrow"); 
            TexIceShard = Content.Load<Texture2D>("Buff\\FrostShard");
            TexExplotion = Content.Load<Texture2D>("Buff\\Explosion");
            TexCure = Content.Load<Texture2D>("Buff\\CureBuff");
            TexMagicShield = Content.Load<Texture2D>("Buff\\MagicShield");
            TexEnemyElementSpiritAttack = Content.Load<Texture2D>("Characters\\EnemyElementSpiritAttack");
            TexEnemyElementSpiritWalk = Content.Load<Texture2D>("Characters\\EnemyElementSpiritWalk");
            TexEnemyPhanthomKnightAttack = Content.Load<Texture2D>("Characters\\EnemyPhanthomKnightAttack");
            TexEnemyPhanthomKnightWalk = Content.Load<Texture2D>("Characters\\EnemyPhanthomKnightWalk");
            TexEnemyZombie = Content.Load<Texture2D>("Characters\\EnemyZombie");
            TexEnemyZombieAttacking = Content.Load<Texture2D>("Characters\\EnemyZombieAttacking");
            TexEnemyWolfWalk = Content.Load<Texture2D>("Characters\\EnemyWolfWalk");
            TexEnemyWolfAttack = Content.Load<Texture2D>("Characters\\EnemyWolfAttack");
            TexEnemyWolfCharge = Content.Load<Texture2D>("Characters\\EnemyWolfCharge");
            // The blue slime gets a single texture, loaded from the SlimeStandWalk asset rather
            // than from a name matching the field.
            TexEnemyBlueSlime = Content.Load<Texture2D>("Characters\\SlimeStandWalk");
            TexIconArrows = Content.Load<Texture2D>("Icons\\IconArrows");
            TexIconBottleEmpty = Content.Load<Texture2D>("Icons\\IconBottleEmpty");
            TexIconBottleWater = Content.Load<Texture2D>("Icons\\IconBottleWater");
            TexIconGoldSack = Content.Load<Texture2D>("Icons\\IconGoldSack");
            TexIconHeart = Content.Load<Texture2D>("Icons\\Heart");
            // Weapon loads pair an icon from Icons with attack, block and walk images from Items,
            // four loads per weapon. A new weapon needs all four fields and all four loads added.
            TexIconBowWood = Content.Load<Texture2D>("Icons\\IconBowWood");
            TexAttackBowWood= Content.Load<Texture2D>("Items\\AttackBowWood");
            TexBlockBowWood= Content.Load<Texture2D>("Items\\BlockBowWood");
            TexWalkBowWood= Content.Load<Texture2D>("Items\\WalkBowWood");
            TexIconBowRapid = Content.Load<Texture2D>("Icons\\IconBowRapid");
            TexAttackBowRapid = Content.Load<Texture2D>("Items\\AttackBowRapid");
            TexBlockBowRapid = Content.Load<Texture2D>("Items\\BlockBowRapid");
            TexWalkBowRapid = Content.Load<Texture2D>("Items\\WalkBowRapid");
            TexIconBowElven = Content.Load<Texture2D>("Icons\\IconBowElven");
            TexAttackBowElven = Content.Load<Texture2D>("Items\\AttackBowElven");
            TexBlockBowElven = Content.Load<Texture2D>("Items\\BlockBowElven");
            TexWalkBowElven = Content.Load<Texture2D>("Items\\WalkBowElven");
            TexIconAxeIron = Content.Load<Texture2D>("Icons\\IconAxeIron");
            TexAttackAxeIron = Content.Load<Texture2D>("Items\\AttackAxeIron");
            TexBlockAxeIron= Content.Load<Texture2D>("Items\\BlockAxeIron");
            TexWalkAxeIron= Content.Load<Texture2D>("Items\\WalkAxeIron");
            TexIconStick = Content.Load<Texture2D>("Icons\\IconStick");
            TexAttackStick = Content.Load<Texture2D>("Items\\AttackStick");
            TexBlockStick = Content.Load<Texture2D>("Items\\BlockStick");
            TexWalkStick = Content.Load<Texture2D>("Items\\WalkStick");
            TexIconSpearHunting = Content.Load<Texture2D>("Icons\\IconSpearHunting");
            TexAttackSpearHunting = Content.Load<Texture2D>("Items\\AttackSpearHunting");
            TexBlockSpearHunting = Content.Load<Texture2D>("Items\\BlockSpearHunting");
            TexWalkSpearHunting = Content.Load<Texture2D>("Items\\WalkSpearHunting");
            TexIconKnivesSmall = Content.Load<Texture2D>("Icons\\IconKnivesSmall");
            TexAttackKnivesSmall = Content.Load<Texture2D>("Items\\AttackKnivesSmall");
            TexBlockKnivesSmall = Content.Load<Texture2D>("Items\\BlockKnivesSmall");
            TexWalkKnivesSmall = Content.Load<Texture2D>("Items\\WalkKnivesSmall");
            TexIconDaggersIron = Content.Load<Texture2D>("Icons\\IconDaggersIron");
            TexAttackDaggersIron = Content.Load<Texture2D>("Items\\AttackDaggersIron");
            TexBlockDaggersIron = Content.Load<Texture2D>("Items\\BlockDaggersIron");
            TexWalkDaggersIron = Content.Load<Texture2D>("Items\\WalkDaggersIron");
            TexIconSwordSmall = Content.Load<Texture2D>("Icons\\IconSwordSmall");
            TexAttackSwordSmall = Content.Load<Texture2D>("Items\\AttackSwordSmall");
            TexBlockSwordSmall = Content.Load<Texture2D>("Items\\BlockSwordSmall");
            TexWalkSwordSmall = Content.Load<Texture2D>("Items\\WalkSwordSmall");
            TexIconSwordMaster = Content.Load<Texture2D>("Icons\\IconSwordMaster");
            TexAttackSwordMaster = Content.Load<Texture2D>("Items\\AttackSwordMaster");
            TexBlockSwordMaster = Content.Load<Texture2D>("Items\\BlockSwordMaster");
            TexWalkSwordMaster = Content.Load<Texture2D>("Items\\WalkSwordMaster");
            TexIconStaffWood = Content.Load<Texture2D>("Icons\\IconStaffWood");
            TexAttackStaffWood = Content.Load<Texture2D>("Items\\AttackStaffWood");
            TexBlockStaffWood = Content.Load<Texture2D>("Items\\BlockStaffWood");
            TexWalkStaffWood = Content.Load<Texture2D>("Items\\WalkStaffWood");
            TexIconStaffOld = Content.Load<Texture2D>("Icons\\IconStaffOld");
            TexAttackStaffOld = Content.Load<Texture2D>("Items\\AttackStaffOld");
            TexBlockStaffOld = Content.Load<Texture2D>("Items\\BlockStaffOld");
            TexWalkStaffOld = Content.Load<Texture2D>("Items\\WalkStaffOld");
            TexIconStaffMoon = Content.Load<Texture2D>("Icons\\IconStaffMoon");
            TexAttackStaffMoon = Content.Load<Texture2D>("Items\\AttackStaffMoon");
            TexBlockStaffMoon = Content.Load<Texture2D>("Items\\BlockStaffMoon");
            TexWalkStaffMoon = Content.Load<Texture2D>("Items\\WalkStaffMoon");
            // Armor, glove and boot icons, four tiers each, all from the Icons folder.
            TexIconArmorShirt = Content.Load<Texture2D>("Icons\\IconArmorShirt");
            TexIconArmorLeather = Content.Load<Texture2D>("Icons\\IconArmorLeather");
            TexIconArmorIron = Content.Load<Texture2D>("Icons\\IconArmorIron");
            TexIconArmorPlate = Content.Load<Texture2D>("Icons\\IconArmorPlate");
            TexIconGlovesSimple = Content.Load<Texture2D>("Icons\\IconGlovesSimple");
            TexIconGlovesLeather = Content.Load<Texture2D>("Icons\\IconGlovesLeather");
            // The iron and plate glove fields load the IconGauntlets and IconGauntletsPlate
            // assets, so these field names do not match their paths.
            TexIconGlovesIron = Content.Load<Texture2D>("Icons\\IconGauntlets");
            TexIconGlovesPlate = Content.Load<Texture2D>("Icons\\IconGauntletsPlate");
            TexIconBootsSimple = Content.Load<Texture2D>("Icons\\IconBootsSimple");
            TexIconBootsLeather = Content.Load<Texture2D>("Icons\\IconBootsLeather");
            TexIconBootsIron = Content.Load<Texture2D>("Icons\\IconBootsIron");
            TexIconBootsPlate = Content.Load<Texture2D>("Icons\\IconBootsPlate");
            TexIconRefreshStone = Content.Load<Texture2D>("Icons\\IconRefreshStone");

            // The background music is loaded here but not started. Loading a Song does not play
            // it.
            BackroundMusic = Content.Load<Song>("Sound\\Hyrule");

            // Combat and enemy sounds. SoundStrikeFlesh and SoundStrikeMetal load from the short
            // asset names Flesh and Metal.
            BowPull = Content.Load<SoundEffect>("Sound\\BowPull");
            BowRelease = Content.Load<SoundEffect>("Sound\\BowRelease");
            Sweap = Content.Load<SoundEffect>("Sound\\SwordSweep");
            ZombieDeath = Content.Load<SoundEffect>("Sound\\ZombieDeath");
            ElementalSpiritDeath = Content.Load<SoundEffect>("Sound\\ElementalSpiritDeath");
            PhanthomKnightDeath = Content.Load<SoundEffect>("Sound\\PhanthomKnightDeath");
            SoundStrikeFlesh = Content.Load<SoundEffect>("Sound\\Flesh");
            SoundStrikeMetal = Content.Load<SoundEffect>("Sound\\Metal");
            SoundPickUpGold = Content.Load<SoundEffect>("Sound\\PickUpGold");
            SoundSwoosh = Content.Load<SoundEffect>("Sound\\Swoosh");
            SoundExplosion = Content.Load<SoundEffect>("Sound\\Explosion");

            // Sounds for button clicks and hover, loaded from the Click and ButtonHover assets.
            SoundButtonClick = Content.Load<SoundEffect>("Sound\\Click");
            SoundButtonHover = Content.Load<SoundEffect>("Sound\\ButtonHover");

            // Spell and world sounds. The door and splash effects are single assets, unlike the
            // water sounds that follow.
            SoundFireBall = Content.Load<SoundEffect>("Sound\\SoundFireBall");
            SoundCure = Content.Load<SoundEffect>("Sound\\Cure");
            SoundWaterSplash = Content.Load<SoundEffect>("Sound\\WaterSplash");
            SoundDoorClose = Content.Load<SoundEffect>("Sound\\DoorClose");
            SoundDoorOpen = Content.Load<SoundEffect>("Sound\\DoorOpen");

            // All four slots must be filled, because SoundWater can return any index. A slot left
            // empty would hand its caller null.
            WaterList[0] = Content.Load<SoundEffect>("Sound\\Water1");
            WaterList[1] = Content.Load<SoundEffect>("Sound\\Water2");
            WaterList[2] = Content.Load<SoundEffect>("Sound\\Water3");
            WaterList[3] = Content.Load<SoundEffect>("Sound\\Water4");
        }

        //Game setting sound variables
        public static float SoundEffectVolume = 1.0f;

    }
}
