/*
 * Drives the StatusScreen trade view against the shopkeeper read from the shop map, buying,
 * selling and learning spells through simulated clicks. It checks gold, inventory slots, shop
 * stock and what survives TItems.Reload. Each test gets a new hero, shop and screen from the
 * constructor, and Dispose ends the trade through TItems.End.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MeltaTix;
using Xunit;

namespace ElvesOfLorien.Tests
{
    // The trade screen as Dialog opens it for the shopkeeper of Content/Map/HouseShop.nmap.
    [Collection("Game")]
    public class TradeTests : IDisposable
    {
        readonly Hero hero = TItems.Hero();
        readonly ShopKeeper shop;
        readonly StatusScreen s;
        readonly PlayerInput input = new PlayerInput();
        readonly MainGame game;

        public TradeTests(GameFixture fixture)
        {
            game = fixture.Game;
            // The four lines after the "Allies" header give, in order, the number passed first to
            // Ally.GetCharacter, the x and y position, and the string passed second.
            string[] map = File.ReadAllLines("Content/Map/HouseShop.nmap");
            int a = Array.IndexOf(map, "Allies");
            shop = (ShopKeeper)Ally.GetCharacter(int.Parse(map[a + 1]), map[a + 4], new Vector2(float.Parse(map[a + 2]), float.Parse(map[a + 3])));
            s = TItems.Open(hero, shop);
        }

        public void Dispose() { TItems.End(hero); }

        /// <summary>
        /// Returns null once no shop slot holds a T, which the tests use to see that a ware is
        /// gone.
        /// </summary>
        ItemSlot Slot<T>() { return Array.Find(shop.ItemSlots, x => x.item is T); }

        void Click(Vector2 at) { TItems.Click(s, input, at); }

        // Clicks a ware, drags the track bar to count when it shows one, and confirms.
        void Buy<T>(int count = 0)
        {
            Click(Slot<T>().Position);
            if (count > 0)
            {
                TrackBar bar = ((TrackCheckBox)s.checkBox).trackBar;
                // The bar is taken as 300 pixels wide, starting 150 left of the box centre, so
                // count maps to x + count*300/Max; with a Max of 100 and count 20, the drag ends
                // 60 pixels right of the left end.
                int x = s.checkBox.Box.Center.X - 150, y = s.checkBox.Box.Center.Y;
                foreach (int at in new[] { x, x + count * 300 / bar.Max })
                {
                    // Pressed steps grab the thumb at the left end and then move it; the Click
                    // that follows releases it at the same spot, and the assert checks that
                    // integer division still landed on count.
                    Play.Step(input, at, y, true);
                    s.Update(Play.Time, input, GameOn.GameMode.Story);
                }
                Click(new Vector2(x + count * 300 / bar.Max, y));
                Assert.Equal(count, bar.Current);
            }
            Click(s.checkBox.Yes.Position);
        }

        [Fact]
        public void EachWareDescribesItselfAndBuyingASwordPaysItsPriceAndPutsItInTheInventoryWhereItStaysAfterLoading()
        {
            foreach (ItemSlot slot in shop.ItemSlots)
            {
                Play.Step(input, (int)slot.Position.X, (int)slot.Position.Y);
                s.Update(Play.Time, input, GameOn.GameMode.Story);
                MenuPlay.Draw(game, sb => s.Draw(sb, Storage.Content.Load<SpriteFont>("Font1")));
            }
            // Ending on 40 means this sword costs 160.
            hero.Gold = 200;
            Buy<SwordSmall>();

            Assert.Null(s.checkBox);
            Assert.Equal(40, hero.Gold);
            Assert.IsType<SwordSmall>(hero.Info.AllItems[0].item);
            Assert.Null(Slot<SwordSmall>());

            // Reload round-trips the hero so gold and inventory are checked after loading.
            Hero loaded = TItems.Reload(hero);
            Assert.Equal(40, loaded.Gold);
            Assert.IsType<SwordSmall>(loaded.Info.AllItems[0].item);
        }

        [Fact]
        public void BuyingArrowsTakesTheNumberChosenOnTheTrackBar()
        {
            hero.Arrows = 10;
            // The gold drop from the 50 seen in the refusal test to 10 puts arrows at 2 gold each;
            // the shop stack falls from 100 to 80.
            Buy<ItemArrow>(20);

            Assert.Equal(30, hero.Arrows);
            Assert.Equal(10, hero.Gold);
            Assert.Equal(80, Slot<ItemArrow>().item.Stack);
            Assert.Equal(30, TItems.Reload(hero).Arrows);
        }

        [Fact]
        public void ShortGoldRefusesOneItemAndAChosenQuantity()
        {
            hero.Arrows = 10;
            // The starting 50 gold is short of the sword's 160, and 30 arrows at 2 each would cost
            // 60, so both are refused and nothing changes.
            Buy<SwordSmall>();
            Buy<ItemArrow>(30);
            Assert.NotNull(s.checkBox); // "You don't have enough gold!"
            Click(s.checkBox.Yes.Position);

            Assert.Equal(50, hero.Gold);
            Assert.Equal(10, hero.Arrows);
            Assert.Null(hero.Info.AllItems[0].item);
            Assert.NotNull(Slot<SwordSmall>());
            Assert.Equal(100, Slot<ItemArrow>().item.Stack);
        }

        [Fact]
        public void StacksAreBoughtOntoTheInventoryOnlyWhileTheyHaveRoom()
        {
            // Sticks fill slots 0 to 18 and 8 stones fill slot 19, so only that stack can take
            // more; 3 more are refused and 2 fit, reaching 10.
            for (int i = 0; i < 19; i++) hero.Info.AllItems[i].item = new Stick();
            Item stones = hero.Info.AllItems[19].item = TItems.Loaded(new ItemRefreshStone { Stack = 8 });
            hero.Gold = 100;

            Buy<ItemRefreshStone>(3);
            Assert.NotNull(s.checkBox); // "You don't have room for that!"
            Click(s.checkBox.Yes.Position);
            Assert.Equal(8, stones.Stack);
            Assert.Equal(100, hero.Gold);

            Buy<ItemRefreshStone>(2);
            Assert.Equal(10, stones.Stack);
            // 100 minus 60 is 40 for two stones, 20 each, and the shop's stock drops from 10 to 8.
            Assert.Equal(60, hero.Gold);
            Assert.Equal(8, Slot<ItemRefreshStone>().item.Stack);
        }

        [Fact]
        public void SellingGivesHalfTheValueOfTheWholeStackAndTheTraderTakesIt()
        {
            // Selling the 3 stones pays half their 60 value, taking the starting 50 gold to 80.
            Item stones = hero.Info.AllItems[3].item = TItems.Loaded(new ItemRefreshStone { Stack = 3 });

            // Picking the inventory slot and then a shop slot offers the item; Yes confirms the
            // sale.
            Click(hero.Info.AllItems[3].Position);
            Click(shop.ItemSlots[0].Position);
            Click(s.checkBox.Yes.Position);

            Assert.Equal(80, hero.Gold);
            Assert.Null(hero.Info.AllItems[3].item);
            Assert.Null(s.Inventory.HoldItem);
            // Find stops at the first empty slot or at the stones, so this asserts the stack
            // landed before any empty shop slot.
            Assert.Same(stones, Array.Find(shop.ItemSlots, x => x.item == null || x.item == stones).item);
        }

        [Fact]
        public void ASpellLearntFromTheSpellsSideGoesOnASpellSlotAndStaysAfterLoading()
        {
            hero.Gold = 200;
            // The private "Spells" button switches the screen to the spells side.
            Click(Play.Field<MenuButton>(s, "Spells").Position);
            Assert.Equal(StatusScreen.GameState.Spells, s.State);

            Click(shop.SpellArchive[0].Position);
            Click(s.checkBox.Yes.Position);
            Assert.IsType<SpellFireBall>(hero.Info.SpellArchive[0].spell);
            // 200 minus 50 puts the fire ball at 150 gold.
            Assert.Equal(50, hero.Gold);

            // Clicking the archive slot and then an equipped slot puts the spell on that slot.
            Click(hero.Info.SpellArchive[0].Position);
            Click(hero.Info.EquiptedSpells[0].Position);
            Assert.IsType<SpellFireBall>(hero.Info.EquiptedSpells[0].spell);

            Hero loaded = TItems.Reload(hero);
            Assert.IsType<SpellFireBall>(loaded.Info.SpellArchive[0].spell);
            Assert.IsType<SpellFireBall>(loaded.Info.EquiptedSpells[0].spell);
        }
    }
}
