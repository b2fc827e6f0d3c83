/*
 * Tests items from end to end: building items by type name and copying them, how picking up fills
 * quick slots before the inventory, loot taken by walking over it, loot dropped by a killed enemy,
 * moving, splitting and dropping items on the status screen, armour slots and the quick-use keys.
 * TItems builds the setup for each test: a hero with graphics, a running GameOn, an open status
 * screen, a two-frame mouse click, and a save-and-load round trip through slot 7. Whatever Hero or
 * Start begins is stopped in a finally by End or Exit.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using MeltaTix;
using Xunit;

namespace ElvesOfLorien.Tests
{
    // Heroes, status screens and saves for the item and trade tests.
    internal static class TItems
    {
        /// <summary>
        /// A new-character Adventurer with its graphics loaded. LoadGraphics starts work of its
        /// own, so every caller pairs this with End.
        /// </summary>
        public static Adventurer Hero()
        {
            var hero = new Adventurer();
            hero.StartNewCharacter();
            hero.LoadGraphics();
            return hero;
        }

        // Stops what LoadGraphics and the buffs started, as GameOn.Exit does.
        public static void End(Hero hero)
        {
            hero.PlayerUpdateThread = null;
            hero.SuspendAnimation();
            for (int i = 0; i < hero.AllBuffs.Count; i++) hero.AllBuffs[i].End();
        }

        // As MainGame.CheckIfLoadGame starts a game; end it with Exit().
        public static GameOn Start(GameFixture f)
        {
            // Unlike World.Start, it leaves Mode and GameIsRunning as GameOn sets them, and it
            // loads from the fixture game's Content. The camera wait gives up after three seconds
            // without failing.
            var game = new GameOn { PlayerHero1 = new Adventurer() };
            game.PlayerHero1.StartNewCharacter();
            game.Load(f.Game.Content);
            World.Until(() => game.PlayerHero1.DrawOffset == game.PlayerHero1.Position);
            return game;
        }

        // As GameOn (Tab) or Dialog (a trader) opens the status screen, slid in.
        public static StatusScreen Open(Hero hero, ShopKeeper trader = null)
        {
            // The screen is stored on hero.Info before it is loaded. With a trader the
            // two-argument Load is used, and Intro starts the slide-in.
            var s = hero.Info.statusScreen = new StatusScreen();
            if (trader == null) s.Load(hero); else s.Load(hero, trader);
            hero.Info.Intro();
            return s;
        }

        /// <summary>
        /// A click takes two frames, each a Play.Step followed by a Story-mode Update. The first
        /// frame has the left button down at the point, or the right one when right is set. The
        /// second has both buttons up at the same point, so the screen sees both the press and the
        /// release.
        /// </summary>
        public static void Click(StatusScreen s, PlayerInput input, Vector2 at, bool right = false)
        {
            Play.Step(input, (int)at.X, (int)at.Y, !right, right); s.Update(Play.Time, input, GameOn.GameMode.Story);
            Play.Step(input, (int)at.X, (int)at.Y); s.Update(Play.Time, input, GameOn.GameMode.Story);
        }

        /// <summary>
        /// Prepares slot 7, writes the hero with SaveHeroSameThread, reads it back with LoadHero
        /// and then deletes the slot folder. Assertions on the returned hero therefore check only
        /// what survived the save and load.
        /// </summary>
        public static Hero Reload(Hero hero)
        {
            DataHandler.CheckIfSaveExist(7);
            DataHandler.SaveHeroSameThread(hero, 7);
            Hero loaded = DataHandler.LoadHero(7);
            Directory.Delete("Content/Saves/Character7", true);
            return loaded;
        }

        /// <summary>
        /// Loads the item's graphics and hands back the same item with its own type, so a new item
        /// can be loaded inline where it is used.
        /// </summary>
        public static T Loaded<T>(T item) where T : Item
        {
            item.LoadGraphics();
            return item;
        }

        /// <summary>
        /// Polls every 10 ms for at most 3 s. done is asked once more at the end, so a condition
        /// met during the last sleep still passes. The tests use it for gold, healing and buffs,
        /// which are not finished when the frames return.
        /// </summary>
        public static bool Wait(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 3000) Thread.Sleep(10);
            return done();
        }
    }

    /// <summary>
    /// Sharing the Game collection gives this class the GameFixture through its constructor. It
    /// also keeps its tests from running in parallel with the map and menu tests, which use the
    /// same static map, save folders and MainGame.
    /// </summary>
    [Collection("Game")]
    public class ItemTests
    {
        readonly GameFixture fixture;
        public ItemTests(GameFixture fixture) { this.fixture = fixture; }

        [Fact]
        public void GetItemDataMakesItemsButNotSpellsAndCopyKeepsClassAndStack()
        {
            Assert.IsType<SwordSmall>(Item.GetItemData("MeltaTix.SwordSmall"));
            Assert.Null(Item.GetItemData("MeltaTix.SpellFireBall"));

            var stones = new ItemRefreshStone { Stack = 4 };
            // Copy gives a distinct object of the same class with the same Stack. The MaxStack of
            // 10 is the cap the pick-up test fills to.
            Item copy = Item.Copy(stones);
            Assert.IsType<ItemRefreshStone>(copy);
            Assert.NotSame(stones, copy);
            Assert.Equal(4, copy.Stack);
            Assert.Equal(10, copy.MaxStack);
        }

        [Fact]
        public void PickUpFillsQuickSlotsThenInventoryStacksUpToMaxStackAndLeavesWhatHasNoRoom()
        {
            var hero = new Adventurer();
            hero.StartNewCharacter();
            PlayerInfo info = hero.Info;
            // Quick slot 0 holds 9 of 10 stones and inventory slot 2 holds 5. Picking up 4 puts 1
            // in the quick slot (9 to 10) and 3 in slot 2 (5 to 8). The null return means nothing
            // was left over.
            info.EquiptedItems[0].item = TItems.Loaded(new ItemRefreshStone { Stack = 9 });
            info.AllItems[2].item = TItems.Loaded(new ItemRefreshStone { Stack = 5 });

            Assert.Null(hero.PickUpItem(TItems.Loaded(new ItemRefreshStone { Stack = 4 })));
            Assert.Equal(10, info.EquiptedItems[0].item.Stack);
            Assert.Equal(8, info.AllItems[2].item.Stack);

            // Slot 2 takes 2 of these 5 (8 to 10). The other 3 stay in the same object, which goes
            // into the first empty inventory slot, slot 0.
            var more = TItems.Loaded(new ItemRefreshStone { Stack = 5 });
            Assert.Null(hero.PickUpItem(more));
            Assert.Equal(10, info.AllItems[2].item.Stack);
            Assert.Same(more, info.AllItems[0].item);
            Assert.Equal(3, more.Stack);

            // ??= fills only the empty slots. With every slot taken, the sword has no room and
            // PickUpItem hands it back.
            for (int i = 0; i < info.AllItems.Length; i++) info.AllItems[i].item ??= new Stick();
            var sword = new SwordSmall();
            Assert.Same(sword, hero.PickUpItem(sword));

            // Arrows are a count on the hero: 48 + 3 ends at MaxArrows, and the pick-up still
            // returns null rather than handing back the surplus.
            hero.Arrows = 48;
            Assert.Null(hero.PickUpItem(new ItemArrow { Stack = 3 }));
            Assert.Equal(hero.MaxArrows, hero.Arrows);
        }

        [Fact]
        public void WalkingOverLootTakesGoldArrowsAndHeartsAndPutsOtherItemsInTheFirstFreeSlot()
        {
            GameOn game = TItems.Start(fixture);
            Hero hero = game.PlayerHero1;
            try
            {
                // These set the baselines: arrows should reach 43, and with a Stick in slot 0 the
                // knives land in slot 1, the first free one.
                hero.HP = 20;
                hero.Arrows = 40;
                hero.Info.AllItems[0].item = new Stick();
                foreach (Item item in new Item[] { new Gold(), new ItemArrow { Stack = 3 }, new Heart(), new KnivesSmall() })
                {
                    item.LoadGraphics();
                    item.Position = hero.Position;
                    game.AllItems.Add(item);
                }
                var input = new PlayerInput();
                for (int i = 0; i < 5; i++) { Play.Step(input, 400, 300); game.Update(Play.Time, input); }

                Assert.Empty(game.AllItems);
                Assert.Equal(43, hero.Arrows);
                Assert.IsType<KnivesSmall>(hero.Info.AllItems[1].item);
                Assert.True(TItems.Wait(() => hero.Gold == 60 && hero.HP > 24), "gold " + hero.Gold + ", health " + hero.HP);
            }
            finally { game.Exit(); }
        }

        [Fact]
        public void AKilledEnemyDropsItsLootWhereItDiedAndGivesExperience()
        {
            GameOn game = TItems.Start(fixture);
            try
            {
                // The zombie is placed 100 px east of the hero and given 100 damage before it
                // joins the list. The list is changed under its own lock, as World.Put also does.
                var zombie = new Zombie { Position = game.PlayerHero1.Position + new Vector2(100, 0) };
                zombie.LoadGraphics();
                zombie.DamageCharacter(100, 0, 0);
                var enemies = Play.Field<List<Enemy>>(game, "AllEnemies");
                lock (enemies) enemies.Add(zombie);

                var input = new PlayerInput();
                for (int i = 0; i < 100 && enemies.Contains(zombie); i++) { Play.Step(input, 400, 300); game.Update(Play.Time, input); }

                Item drop = Assert.Single(game.AllItems);
                Assert.Equal(zombie.Position, drop.Position);
                Assert.NotNull(drop.Gfx);
                Assert.Equal(223, game.PlayerHero1.Experiance);
            }
            finally { game.Exit(); }
        }

        [Fact]
        public void StatusScreenMovesItemsBetweenInventoryWeaponAndQuickSlotsSplitsStacksAndTheyAreSaved()
        {
            Hero hero = TItems.Hero();
            try
            {
                PlayerInfo info = hero.Info;
                hero.PickUpItem(TItems.Loaded(new SwordSmall()));
                hero.PickUpItem(TItems.Loaded(new ItemRefreshStone { Stack = 6 }));
                hero.PickUpItem(TItems.Loaded(new KnivesSmall()));
                StatusScreen s = TItems.Open(hero);
                var input = new PlayerInput();

                // Each click either picks up what is under the mouse or puts down what is held.
                // The sword goes to weapon slot 1. A right click takes 3 of the 6 stones, which go
                // to quick slot 0. The other 3 are picked up and put in slot 5. The knives are
                // picked up from slot 2 and dropped outside every box.
                TItems.Click(s, input, info.AllItems[0].Position);
                TItems.Click(s, input, info.EquiptedWeapon[1].Position);
                TItems.Click(s, input, info.AllItems[1].Position, true); // half the stack in hand
                TItems.Click(s, input, info.EquiptedItems[0].Position);
                TItems.Click(s, input, info.AllItems[1].Position);
                TItems.Click(s, input, info.AllItems[5].Position);
                TItems.Click(s, input, info.AllItems[2].Position);
                TItems.Click(s, input, new Vector2(10, 580)); // outside the boxes: onto the ground

                Assert.IsType<SwordSmall>(info.EquiptedWeapon[1].weapon);
                Assert.Equal(3, info.EquiptedItems[0].item.Stack);
                Assert.Equal(3, info.AllItems[5].item.Stack);
                Assert.NotSame(info.EquiptedItems[0].item, info.AllItems[5].item);
                Assert.IsType<KnivesSmall>(Assert.Single(s.Inventory.JunkItems));
                Assert.All(new[] { 0, 1, 2 }, i => Assert.Null(info.AllItems[i].item));

                // After the round trip, weapon slot 0 still holds the new character's Stick beside
                // the sword. Both stone stacks keep 3, and slot 1 stays empty.
                PlayerInfo loaded = TItems.Reload(hero).Info;
                Assert.IsType<Stick>(loaded.EquiptedWeapon[0].weapon);
                Assert.IsType<SwordSmall>(loaded.EquiptedWeapon[1].weapon);
                Assert.Equal(3, Assert.IsType<ItemRefreshStone>(loaded.EquiptedItems[0].item).Stack);
                Assert.Equal(3, Assert.IsType<ItemRefreshStone>(loaded.AllItems[5].item).Stack);
                Assert.Null(loaded.AllItems[1].item);
            }
            finally { TItems.End(hero); }
        }

        [Fact]
        public void ArmourGoesOnlyOnItsOwnSlotRaisesTheShownDefenceAndIsSaved()
        {
            Hero hero = TItems.Hero();
            try
            {
                hero.PickUpItem(TItems.Loaded(new ArmorLeather()));
                StatusScreen s = TItems.Open(hero);
                var input = new PlayerInput();
                var icons = Play.Field<IconButton[]>(s.Status, "InformationIcon");
                ArmorSlot[] armour = hero.Info.EquiptedArmor;

                // Holding the armour leaves entry 3 at "3"; only wearing it changes the shown
                // values.
                TItems.Click(s, input, hero.Info.AllItems[0].Position);
                Assert.Equal("3", icons[3].text);
                TItems.Click(s, input, armour[0].Position); // the boots slot
                Assert.Null(armour[0].armor);
                Assert.IsType<ArmorLeather>(s.Inventory.HoldItem);

                // Leather armour fits slot 1, not the boots slot. The hand empties, entry 3 goes
                // from 3 to 9, entry 5 reads 9, and entry 3 is drawn in lime.
                TItems.Click(s, input, armour[1].Position);
                Assert.IsType<ArmorLeather>(armour[1].armor);
                Assert.Null(s.Inventory.HoldItem);
                Assert.Equal("9", icons[3].text);
                Assert.Equal("9", icons[5].text);
                Assert.Equal(Color.Lime, icons[3].TextColor);

                Assert.IsType<ArmorLeather>(TItems.Reload(hero).Info.EquiptedArmor[1].armor);
            }
            finally { TItems.End(hero); }
        }

        [Fact]
        public void EAndQUseQuickItemsAHeartHealsAndARefreshStoneRestoresHealthAndEnergyOverTime()
        {
            Hero hero = TItems.Hero();
            try
            {
                hero.Info.EquiptedItems[0].item = TItems.Loaded(new ItemRefreshStone { Stack = 2 });
                hero.Info.EquiptedItems[1].item = TItems.Loaded(new Heart());
                var input = new PlayerInput();
                // A key press is two hero updates, one with the key down and one with no keys,
                // both given empty enemy, tile and ally lists.
                void Press(Keys key)
                {
                    foreach (Keys[] keys in new[] { new[] { key }, new Keys[0] })
                    {
                        Play.Step(input, 400, 300, false, false, keys);
                        hero.Update(Play.Time, input, hero.Position, 1, new List<Enemy>(), new List<ObjectTile>(), new List<Ally>());
                    }
                }

                hero.HP = 10;
                // E uses quick slot 1, the heart. Waiting until no buffs are left also means the
                // heart's effect is over before the stone is measured.
                Press(Keys.E);
                Assert.True(TItems.Wait(() => hero.HP > 14 && hero.AllBuffs.Count == 0), "health " + hero.HP);

                hero.HP = 10;
                hero.EP = 0;
                // Q uses quick slot 0, the stones: one of the 2 is spent, and health starting at
                // 10 and energy at 0 are watched climbing.
                Press(Keys.Q);
                Assert.Equal(1, hero.Info.EquiptedItems[0].item.Stack);
                Assert.True(TItems.Wait(() => hero.HP >= 11), "health " + hero.HP);
                Assert.True(hero.EP > 1, "energy " + hero.EP); // more than its own regeneration
            }
            finally { TItems.End(hero); }
        }
    }
}
