/*
 * Runs the equipment screen's drag and drop. A clicked slot trades its item with the one held on
 * the pointer, equal stackable items merge or split, and hovering over a slot shows its item in
 * the description box. Load keeps references to the caller's slot arrays, so every change lands
 * directly in those arrays. Update handles weapon slots, then equipped-item slots, then inventory
 * slots, and stops each group at its first click; armor slots are handled only when
 * UpdateArmorInventory is called. Draw paints the background, slots and description, then the held
 * item at the pointer.
 */
using System.Collections.Generic;
using System.Collections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Input;

namespace MeltaTix
{
    class InventoryBox : StatusScreenBox
    {
        public ItemDescriptionBox descriptionBox = new ItemDescriptionBox();
        /// <summary>
        /// The item following the pointer; null when the hand is empty. It stays held across frames
        /// until it is placed.
        /// </summary>
        public Item HoldItem;

        public ItemSlot[] InventoryItems;
        public ItemSlot[] EquiptedItems;
        public WeaponSlot[] EquiptedWeapon;
        public ArmorSlot[] EquiptedArmor;

        private ContentManager Content;

        private Vector2 PointerPosition = new Vector2();

        public List<Item> JunkItems = new List<Item>();


        public InventoryBox()
        {

        }

        public void Load(ContentManager Content, ItemSlot[] InventoryItems, WeaponSlot[] EquiptedWeapon, ItemSlot[] EquiptedItems, ArmorSlot[] EquiptedArmor)
        {
            this.Content = Content;
            descriptionBox.Load(Content);
           
            GfxBackround = Content.Load<Texture2D>("Backrounds\\MenuEquipmentScreen");

            this.InventoryItems = InventoryItems;
            this.EquiptedWeapon = EquiptedWeapon;
            this.EquiptedItems = EquiptedItems;
            this.EquiptedArmor = EquiptedArmor;
            base.Load(Content);
        }

        public override void Update(GameTime gameTime, PlayerInput Input)
        {
            PointerPosition = new Vector2(Input.CurrentMouseState.X, Input.CurrentMouseState.Y);

            // The description is cleared each frame and then set by the held item and by any
            // hovered slot; the last hover checked wins.
            descriptionBox.item = null;


            if (HoldItem != null)
            {
                descriptionBox.item = HoldItem;
            }

            for (int i = 0; i < EquiptedWeapon.Length; i++)
            {
                EquiptedWeapon[i].Update(gameTime, Input);
                if (EquiptedWeapon[i].Click == true)
                {
                    EquiptedWeapon[i].Click = false;
                    EquiptedWeapon[i].Hover = false;

                    // Holding a weapon swaps it with the slot's weapon. Holding anything else does
                    // nothing, though the click is still consumed.
                    if (HoldItem != null)
                    {
                        if (HoldItem.ItemType == Item.ItemTypes.Weapon)
                        {                            
                            Weapon NewItem = (Weapon)HoldItem;
                            Weapon OldItem = EquiptedWeapon[i].weapon;
                            // The slot takes the held weapon and the hand takes the old one, which
                            // may be null.
                            EquiptedWeapon[i].weapon = (Weapon)CopyItem(NewItem);
                            HoldItem = CopyItem(OldItem);                           
                        }
                    }
                    else
                    {
                        // With an empty hand only slot 1 gives up its weapon, so the weapon in
                        // slot 0 cannot be taken off this way.
                        if (i == 1)
                        {
                            Weapon NewItem = (Weapon)HoldItem;
                            Weapon OldItem = EquiptedWeapon[i].weapon;
                            EquiptedWeapon[i].weapon = (Weapon)CopyItem(NewItem);
                            HoldItem = CopyItem(OldItem);
                        }
                    }
                    break;
                }
                else if (EquiptedWeapon[i].Hover == true)
                {
                    if (EquiptedWeapon[i].weapon != null)
                    {
                        descriptionBox.item = EquiptedWeapon[i].weapon;
                    }
                }
            }

            for (int i = 0; i < EquiptedItems.Length; i++)
            {
                EquiptedItems[i].Update(gameTime, Input);
                if (EquiptedItems[i].Click == true)
                {                    
                    // Equipped-item slots refuse weapons; any other held item, or an empty hand,
                    // is swapped with the slot's content.
                    if (HoldItem == null || HoldItem.ItemType != Item.ItemTypes.Weapon)
                    {
                        EquiptedItems[i].Click = false;
                        EquiptedItems[i].Hover = false;
                        {
                            Item Item1;
                            Item Item2;
                            Item1 = HoldItem;
                            Item2 = EquiptedItems[i].item;

                            EquiptedItems[i].item = CopyItem(Item1);
                            HoldItem = CopyItem(Item2);
                        }                        
                        break;
                    }
                }
                if (EquiptedItems[i].Hover == true)
                {
                    if (EquiptedItems[i].item != null)
                    {
                        descriptionBox.item = EquiptedItems[i].item;
                    }
                }
            }

            for (int i = 0; i < InventoryItems.Length; i++)
            {
                InventoryItems[i].Update(gameTime, Input);

                if (InventoryItems[i].Click == true)
                {

                    // A left click merges only items whose ToString matches, that can stack, and
                    // that are both below MaxStack. For example, held 5 onto a slot of 7/10 gives
                    // 12, so the slot is capped at 10 and 2 stay held; held 2 onto a slot of 3
                    // leaves 5 in the slot and an empty hand.
                    if (HoldItem != null && InventoryItems[i].item != null && HoldItem.ToString() == InventoryItems[i].item.ToString() && HoldItem.MaxStack > 1 && HoldItem.Stack != HoldItem.MaxStack && InventoryItems[i].item.Stack != InventoryItems[i].item.MaxStack)
                    {
                        InventoryItems[i].item.Stack += HoldItem.Stack;
                        if (InventoryItems[i].item.Stack > InventoryItems[i].item.MaxStack)
                        {
                            HoldItem.Stack = InventoryItems[i].item.Stack - InventoryItems[i].item.MaxStack;
                            InventoryItems[i].item.Stack = InventoryItems[i].item.MaxStack;
                        }
                        else
                        {
                            HoldItem = null;
                        }
                       
                    }
                    else
                    {
                        // Any other left click swaps, which also covers placing an item into an
                        // empty slot or picking one up from a slot.
                        InventoryItems[i].Click = false;
                        InventoryItems[i].Hover = false;
                        {
                            Item Item1;
                            Item Item2;
                            Item1 = HoldItem;
                            Item2 = InventoryItems[i].item;

                            InventoryItems[i].item = CopyItem(Item1);
                            HoldItem = CopyItem(Item2);
                        }
                    }

                    break;
                }

                // A right click moves items one at a time and, unlike a left click, does not stop
                // the loop.
                if (InventoryItems[i].ClickRight == true)
                {
                    if (HoldItem != null && InventoryItems[i].item != null && HoldItem.ToString() == InventoryItems[i].item.ToString() && HoldItem.MaxStack > 1)
                    {
                        // Moves one unit from the hand to a matching stack that is not full, and
                        // empties the hand when its count reaches zero.
                        if (InventoryItems[i].item.Stack < InventoryItems[i].item.MaxStack)
                        {
                            HoldItem.Stack -= 1;
                            InventoryItems[i].item.Stack += 1;
                            if (HoldItem.Stack < 1)
                            {
                                HoldItem = null;
                            }
                        }                      
                    }
                    else if (HoldItem == null && InventoryItems[i].item != null && InventoryItems[i].item.MaxStack > 1 && InventoryItems[i].item.Stack > 1)
                    {
                        // An empty hand on a stack of 2 or more picks up half, rounded down: a
                        // stack of 5 puts 2 in the hand and leaves 3.
                        HoldItem = Item.Copy(InventoryItems[i].item);
                        HoldItem.Stack /= 2;
                        InventoryItems[i].item.Stack -= HoldItem.Stack;
                    }
                    else if (HoldItem != null && InventoryItems[i].item == null && HoldItem.MaxStack > 1)
                    {
                        // Drops one unit into an empty slot. The slot's count ends as its copied
                        // count minus the new held count, so holding 5 leaves 4 in the hand and 1
                        // in the slot.
                        InventoryItems[i].item = Item.Copy(HoldItem);
                        HoldItem.Stack -= 1;
                        InventoryItems[i].item.Stack -= HoldItem.Stack;
                        if (HoldItem.Stack < 1)
                        {
                            HoldItem = null;
                        }
                    }
                  
                }

                if (InventoryItems[i].Hover == true)
                {
                    if (InventoryItems[i].item != null)
                    {
                        descriptionBox.item = InventoryItems[i].item;
                    }
                }
            }


        }

        /// <summary>
        /// Armor counterpart of the weapon loop in Update, called separately. A held armor piece is
        /// swapped only into a slot with the same ArmorType, an empty hand takes the slot's armor,
        /// and any other held item leaves the slot alone.
        /// </summary>
        public void UpdateArmorInventory(GameTime gameTime, PlayerInput Input)
        {
            for (int i = 0; i < EquiptedArmor.Length; i++)
            {
                EquiptedArmor[i].Update(gameTime, Input);
                if (EquiptedArmor[i].Click == true)
                {
                    EquiptedArmor[i].Click = false;
                    EquiptedArmor[i].Hover = false;

                    if (HoldItem != null && HoldItem.ItemType == Item.ItemTypes.Armor)
                    {
                        Armor NewItem = (Armor)HoldItem;
                        if (NewItem.ArmorType == EquiptedArmor[i].ArmorType)
                        {
                            Item OldItem = EquiptedArmor[i].armor;
                            EquiptedArmor[i].armor = (Armor)CopyItem(NewItem);
                            HoldItem = CopyItem(OldItem);
                        }
                    }
                    else if (HoldItem == null)
                    {
                        Item NewItem = HoldItem;
                        Item OldItem = EquiptedArmor[i].armor;
                        EquiptedArmor[i].armor = (Armor)CopyItem(NewItem);
                        HoldItem = CopyItem(OldItem);
                    }



                    break;
                }
                else if (EquiptedArmor[i].Hover == true)
                {
                    if (EquiptedArmor[i].armor != null)
                    {
                        descriptionBox.item = EquiptedArmor[i].armor;
                    }
                }
            }

        }

        public void Draw(SpriteBatch spriteBatch, SpriteFont font, Hero PlayerHero)
        {

            // The background is drawn first, then the slots and description, and the held item
            // last so it appears on top.
            base.Draw(spriteBatch, font);

            for (int i = 0; i < InventoryItems.Length; i++)
            {
                InventoryItems[i].Draw(spriteBatch, font);
            }

            for (int i = 0; i < EquiptedWeapon.Length; i++)
            {
                EquiptedWeapon[i].Draw(spriteBatch, font);
            } 
            
            for (int i = 0; i < EquiptedItems.Length; i++)
            {
                EquiptedItems[i].Draw(spriteBatch, font);
            }

            
            descriptionBox.Draw(spriteBatch, font);

            if (HoldItem != null)
            {
                // The held icon is centred on the pointer position stored by Update.
                spriteBatch.Draw(HoldItem.IconGfx, PointerPosition - new Vector2(HoldItem.IconGfx.Width / 2, HoldItem.IconGfx.Height / 2), Color.White);
                if (HoldItem.Stack > 1)
                {
                    // The count is drawn twice. First a black copy, 2 px right and 2 px down, acts
                    // as a shadow. Then the label is drawn in lime when the stack is full or white
                    // otherwise. Both are aligned to the icon's lower-right corner by subtracting
                    // the text size.
                    spriteBatch.DrawString(font, HoldItem.Stack.ToString(), PointerPosition + new Vector2(HoldItem.IconGfx.Width / 2 + 2, HoldItem.IconGfx.Height / 2 + 7) - font.MeasureString(HoldItem.Stack.ToString()), Color.Black);
                    if (HoldItem.Stack == HoldItem.MaxStack)
                        spriteBatch.DrawString(font, HoldItem.Stack.ToString(), PointerPosition + new Vector2(HoldItem.IconGfx.Width / 2 + 0, HoldItem.IconGfx.Height / 2 + 5) - font.MeasureString(HoldItem.Stack.ToString()), Color.Lime);
                    else
                        spriteBatch.DrawString(font, HoldItem.Stack.ToString(), PointerPosition + new Vector2(HoldItem.IconGfx.Width / 2 + 0, HoldItem.IconGfx.Height / 2 + 5) - font.MeasureString(HoldItem.Stack.ToString()), Color.White);
                }
            }

        }

        public void DrawInformation(SpriteBatch spriteBatch, SpriteFont font, Item item)
        {
        }

        
        /// <summary>
        /// Returns the argument itself, so every swap above hands over the same item objects rather
        /// than copies, and null stays null.
        /// </summary>
        public static Item CopyItem(Item item)
        {
            return item;
        }
    }
}
