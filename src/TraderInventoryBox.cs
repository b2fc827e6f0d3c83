/*
 * The shop window shown while trading: the trader's ItemSlots next to the hero's gold. Slot clicks
 * start a buy or a sale that must be confirmed in a CheckBox. The CheckBox, the held item and the
 * description box belong to the hero's status screen and are reached through properties, so this
 * box shares that state with the inventory. Update has two modes. With no question open, it
 * updates the slots and may open one. With a question open, it waits for Yes or No and then
 * completes the deal recorded in BuyingSlot or SellingSlot. LoadFromTrader must run first.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MeltaTix
{
    class TraderInventoryBox : StatusScreenBox
    {
        private IconButton GoldIcon;
        public ItemSlot[] ItemSlots;
        private Hero hero;
        private ItemSlot BuyingSlot;
        private ItemSlot SellingSlot;
        /// <summary>
        /// This is the status screen's single question box; null means no question is open and the
        /// slots take clicks.
        /// </summary>
        private CheckBox check { get { return this.hero.Info.statusScreen.checkBox; } set { this.hero.Info.statusScreen.checkBox = value; } }
        private ItemDescriptionBox descriptionBox { get { return this.hero.Info.statusScreen.Inventory.descriptionBox; } }
        private Item HoldItem { get { return this.hero.Info.statusScreen.Inventory.HoldItem; } set { this.hero.Info.statusScreen.Inventory.HoldItem = value; } }
        /// <summary>
        /// Half the value of the whole held stack, using integer division: a stack of 3 worth 5
        /// gold each sells for 15 / 2 = 7.
        /// </summary>
        private int SellPrice { get { return HoldItem.GoldValue * HoldItem.Stack / 2; } }

        public void LoadFromTrader(Hero hero, ItemSlot[] ItemSlots)
        {
            this.GfxBackround = Storage.Content.Load<Texture2D>("Backrounds\\MenuShop");

            this.hero = hero;
            this.ItemSlots = ItemSlots;
            this.Box = new Rectangle(MainGame.ScreenBounds.Width / 2 - GfxBackround.Width / 2, 60, GfxBackround.Width, GfxBackround.Height);

            /* Gold */
            GoldIcon = new IconButton { Gfx = Storage.Content.Load<Texture2D>("Icons\\IconGold"), text = hero.Gold.ToString() };
            GoldIcon.Position = new Vector2(MainGame.ScreenSize.X / 2 + 230, 80);
        }

        public void Update(GameTime gameTime, PlayerInput Input, SpriteFont font, GameOn.GameMode GameMode)
        {
            // Refreshed every frame so the displayed gold follows each purchase and sale.
            GoldIcon.text = hero.Gold.ToString();

            if (check == null)
            {
                for (int i = 0; i < ItemSlots.Length; i++)
                {
                    ItemSlots[i].Update(gameTime, Input);

                    if (ItemSlots[i].Hover && ItemSlots[i].item != null)
                    {
                        descriptionBox.item = ItemSlots[i].item;
                        descriptionBox.PriceAjuster = 1;
                    }
                    // A click on any slot while an item is held starts a sale; the item goes to
                    // the first empty trader slot, not to the slot that was clicked.
                    if (ItemSlots[i].Click && HoldItem != null) // selling the item held from the inventory
                        CheckIfSell(font);
                    else if (ItemSlots[i].Click && ItemSlots[i].item != null)
                        CheckIfBuy(ItemSlots[i], font);
                }
            }
            else
            {
                check.Update(gameTime, Input);
                if (check.Yes.Click)
                {
                    // The box is read before check is cleared: a TrackCheckBox supplies the chosen
                    // count, and a plain CheckBox means one item.
                    TrackCheckBox track = check as TrackCheckBox;
                    // Cleared before Buy runs, because Buy may open a new message box through Say,
                    // and clearing afterwards would erase it.
                    check = null;
                    if (BuyingSlot != null)
                        Buy(BuyingSlot, track == null ? 1 : track.trackBar.Current, font);
                    else if (SellingSlot != null)
                    {
                        // Completes the sale: the hero is paid half the value and the held item
                        // moves into the empty slot that CheckIfSell reserved.
                        hero.Gold += SellPrice;
                        SellingSlot.item = HoldItem;
                        HoldItem = null;
                    }
                    BuyingSlot = null;
                    SellingSlot = null;
                }
                else if (check.No.Click)
                {
                    check = null;
                    BuyingSlot = null;
                    SellingSlot = null;
                }
            }

            // While a quantity question is open, its text is rebuilt every frame from the track
            // bar: a count of 3 at 2 gold each reads that 3 will cost 6 gold.
            if (check is TrackCheckBox)
            {
                int count = ((TrackCheckBox)check).trackBar.Current;
                check.text = TextBox.parseText("How many " + BuyingSlot.item.Name + " do you want to buy?\n" + count + " will cost you " + count * BuyingSlot.item.GoldValue + " gold.", font, 350);
            }
        }

        public override void Draw(SpriteBatch spriteBatch, SpriteFont font)
        {
            base.Draw(spriteBatch, font);
            for (int i = 0; i < ItemSlots.Length; i++)
                ItemSlots[i].Draw(spriteBatch, font);

            GoldIcon.Draw(spriteBatch, font);

            spriteBatch.DrawString(font, GoldIcon.text, GoldIcon.Position + new Vector2(13, -6), Color.Gold);
        }

        private void CheckIfBuy(ItemSlot slot, SpriteFont font)
        {
            // Only the price of one unit is checked here; Buy checks the full cost of the chosen
            // count again.
            if (slot.item.GoldValue > hero.Gold)
                Say(new CheckBox(), "You don't have enough gold!", font);
            else
            {
                BuyingSlot = slot;
                if (slot.item.Stack > 1) // the text is set each Update
                    Say(new TrackCheckBox { Stack = slot.item.Stack }, "", font);
                else
                    Say(new CheckBox(), "Do you want to buy " + slot.item.Name + "?\nIt will cost you " + slot.item.GoldValue + " gold.", font);
            }
        }

        private void CheckIfSell(SpriteFont font)
        {
            // A sale needs an empty trader slot; the first one found is reserved in SellingSlot
            // until the answer comes.
            for (int i = 0; i < ItemSlots.Length; i++)
                if (ItemSlots[i].item == null)
                {
                    SellingSlot = ItemSlots[i];
                    Say(new CheckBox(), "Do you want to sell " + HoldItem.Name + "?\nYou will get " + SellPrice + " gold.", font);
                    return;
                }
            Say(new CheckBox(), "The trader has no room for that!", font);
        }

        private void Buy(ItemSlot slot, int count, SpriteFont font)
        {
            Item item = slot.item;
            // Gold is checked before room, so a purchase that fails both checks reports the gold.
            if (item.GoldValue * count > hero.Gold)
                Say(new CheckBox(), "You don't have enough gold!", font);
            else if (!HasRoom(item, count))
                Say(new CheckBox(), "You don't have room for that!", font);
            else
            {
                // The copy receives the bought count and the trader's stack shrinks by it: buying
                // 4 of 10 leaves the trader with 6, and an emptied slot is cleared.
                Item bought = Item.Copy(item);
                bought.Stack = count;
                item.Stack -= count;
                if (item.Stack < 1)
                    slot.item = null;
                // Uses the trader's item reference, which still holds its price after the slot is
                // cleared.
                hero.Gold -= item.GoldValue * count;
                hero.PickUpItem(bought);
            }
        }

        // Whether Hero.PickUpItem can take count of item without a leftover.
        private bool HasRoom(Item item, int count)
        {
            // Arrows are counted on the hero, not in inventory slots: 45 of a maximum of 50 leaves
            // room for 5.
            if (item.ToString() == "MeltaTix.ItemArrow")
                return hero.Arrows + count <= hero.MaxArrows;

            int space = 0;
            for (int i = 0; i < hero.Info.AllItems.Length; i++)
            {
                Item other = hero.Info.AllItems[i].item;
                // Any empty inventory slot means there is room at once, whatever the count.
                if (other == null)
                    return true;
                // Otherwise only free stack space in matching stackable items counts: two stacks
                // of 7 with MaxStack 10 leave 6.
                if (item.MaxStack > 1 && other.ToString() == item.ToString())
                    space += other.MaxStack - other.Stack;
            }
            // Equipped slots add their free stack space too, but an empty equipped slot gives no
            // room.
            for (int i = 0; i < hero.Info.EquiptedItems.Length; i++)
            {
                Item other = hero.Info.EquiptedItems[i].item;
                if (item.MaxStack > 1 && other != null && other.ToString() == item.ToString())
                    space += other.MaxStack - other.Stack;
            }
            return space >= count;
        }

        private void Say(CheckBox box, string text, SpriteFont font)
        {
            box.text = TextBox.parseText(text, font, 350);
            box.LoadGraphics();
            // Assigning check opens the question and replaces any box that is already open.
            check = box;
        }
    }
}
