/*
 * A stationary trader whose shop contents come from one space-separated name string. The
 * constructor lays out two grids of 20 slots, one for items and one for spells, and parses the
 * same string through GetSellingItems and GetSellingSpells. It fills the slots in order, then
 * replaces Text with a trader greeting.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;

namespace MeltaTix
{
    class ShopKeeper : Ally
    {

        Animation Stand;
        public ItemSlot[] ItemSlots = new ItemSlot[20];
        public SpellSlot[] SpellArchive = new SpellSlot[20];

        public ShopKeeper()
        {
        }
        public ShopKeeper(string Text, Vector2 Pos)
        {
            Position = Pos;

            // Two rows of ten at 69 pixel spacing, starting 310 pixels left of screen centre: row
            // 0 at y 130 and row 1 at y 199. The slot index is x + 10 * row, and spell slots reuse
            // the same positions.
            for (int i = 0; i < 2; i++)
            {
                for (int x = 0; x < ItemSlots.Length / 2; x++)
                {
                    ItemSlots[x + ItemSlots.Length / 2 * i] = new ItemSlot();
                    ItemSlots[x + ItemSlots.Length / 2 * i].Position = new Vector2(MainGame.ScreenSize.X / 2 - 310 + x * 69, 69 * i + 130);

                    SpellArchive[x + ItemSlots.Length / 2 * i] = new SpellSlot();
                    SpellArchive[x + ItemSlots.Length / 2 * i].Position = new Vector2(MainGame.ScreenSize.X / 2 - 310 + x * 69, 69 * i + 130);
                    ItemSlots[x + ItemSlots.Length / 2 * i].LoadGraphics();
                    SpellArchive[x + ItemSlots.Length / 2 * i].LoadGraphics();
                }
            }

            // Each name is offered to both lookups, so one string can mix items and spells; names
            // a lookup returns null for are dropped. At most 20 of each fit the slots.
            List<Item> SellingItems = GetSellingItems(Text);
            List<Spell> SellingSpells = GetSellingSpells(Text);
            for (int i = 0; i < SellingSpells.Count; i++)
            {
                SpellArchive[i].spell = SellingSpells[i];
            }

            for (int i = 0; i < SellingItems.Count; i++)
            {
                ItemSlots[i].item = SellingItems[i];
            }

            Stand = new Animation(Storage.Content.Load<Texture2D>("Characters\\Allies\\ShopKeeperStand"), 2, 4, true);
            ChangeAnimation(Stand);

            Radie = Stand.Height / 2;
            
            IsInteractAble = true;
            this.Text = GetGreetingTrader + " I have swords, knives, bows and arrows, everything you need for battle!";
        }

        public static  List<Item> GetSellingItems(string Text)
        {
            List<Item> CurrentItem = new List<Item>();
            List<string> ItemIndex = new List<string>();

            int i = 0;
            // Each pass removes the first space and takes the text before it as a name; with no
            // space left, the rest is taken whole. "A B" yields "A" then "B".
            while (Text.Length > 0)
            {
                for (i = 0; i < Text.Length; i++)
                {
                    if (Text.Substring(i, 1) == " ")
                    {
                        Text = Text.Remove(i, 1);
                        break;
                    }
                }
                ItemIndex.Add(Text.Substring(0, i));
                Text = Text.Remove(0, i);
            }


            for (int x = 0; x < ItemIndex.Count; x++)
            {
                Item item = Item.GetItemData(ItemIndex[x]);
                if (item != null)
                {
                    item.LoadGraphics();
                    item = FixStack(item);
                    CurrentItem.Add(item);
                }
            }

            return CurrentItem;
        }
        public static List<Spell> GetSellingSpells(string Text)
        {
            List<Spell> CurrentItem = new List<Spell>();
            List<string> ItemIndex = new List<string>();

            int i = 0;
            while (Text.Length > 0)
            {
                for (i = 0; i < Text.Length; i++)
                {
                    if (Text.Substring(i, 1) == " ")
                    {
                        Text = Text.Remove(i, 1);
                        break;
                    }
                }
                ItemIndex.Add(Text.Substring(0, i));
                Text = Text.Remove(0, i);
            }


            for (int x = 0; x < ItemIndex.Count; x++)
            {
                Spell item = Spell.GetSpell(ItemIndex[x]);
                if (item != null)
                {
                    CurrentItem.Add(item);
                }
            }

            return CurrentItem;
        }
        private static Item FixStack(Item i)
        {
            // Matches ToString() against full type names: arrows are sold in stacks of 100 and
            // refresh stones in stacks of 10.
            if (i.ToString() == "MeltaTix.ItemArrow")
                i.Stack = 100;
            if (i.ToString() == "MeltaTix.ItemRefreshStone")
                i.Stack = 10;

            return i;
        }

        /// <summary>
        /// Empty override, so the shopkeeper neither moves nor collides during updates.
        /// </summary>
        public override void Update(GameTime gameTime, List<Enemy> AllEnemies, List<Shot> AllShots, List<ObjectTile> AllTiles, List<Ally> Allies)
        {
        }
    }
}
