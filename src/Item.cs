/*
 * Base class for items with a name, description, icon, gold value, stack count and combat numbers;
 * weapons and armor derive from it. Static helpers build new instances by reflection.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MeltaTix
{
    class Item : AnimatedObject
    {
        public enum ItemTypes { Item, Weapon, Armor }

        public ItemTypes ItemType;
        public string Name, Description;
        public Texture2D IconGfx;
        public int GoldValue;
        public int Stack = 1;
        public int MaxStack = 1;
        public int Damage;
        public int AttackSpeed;

        // Consumables override; the ItemSlot takes one off the stack.
        public virtual void UseItem(Hero Target)
        {
        }

        // On the ground: keeps sliding by its Direction.
        public virtual void Update(GameTime gameTime)
        {
            Position = MoveObject(gameTime);
        }

        // "MeltaTix.SwordSmall" -> new SwordSmall; null for any other word.
        public static Item GetItemData(string Name)
        {
            // Searches every type in the game's assembly. The name must be the full name, and the
            // type must derive from Item, so Item itself is rejected.
            Type type = Array.Find(typeof(Item).Assembly.GetTypes(), t => t.FullName == Name && t.IsSubclassOf(typeof(Item)));
            if (type == null)
                return null;
            return (Item)Activator.CreateInstance(type);
        }

        public static Item Copy(Item item)
        {
            // Only the runtime type and Stack carry over; every other field comes from the new
            // instance's constructor, and its graphics are then loaded.
            Item NewItem = (Item)Activator.CreateInstance(item.GetType());
            NewItem.Stack = item.Stack;
            NewItem.LoadGraphics();
            return NewItem;
        }
    }
}
