/*
 * A button that holds one item. It draws the item's icon centred on the slot with a stack count,
 * and spends one unit of a stackable item when the item is used.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace MeltaTix
{
    class ItemSlot:IconButton
    {
        public Item item;

        public override void LoadGraphics() 
        {
            base.LoadGraphics();
            if (item != null)
            {
                item.LoadGraphics();
            }
        }

        /// <summary>
        /// Requires item to be non-null; copies the item's count into the button text.
        /// </summary>
        public void UpdateStack()
        {
            text = item.Stack.ToString();
        }

        public void UseItem(Hero Target)
        {

            item.UseItem(Target);
            // Only stackable items, those with MaxStack above 1, are consumed; a non-stackable
            // item stays in the slot after use. The slot is emptied once the count falls below 1.
            if (item.MaxStack > 1)
            {
                item.Stack -= 1;
                UpdateStack();
                if (item.Stack < 1)
                {
                    item = null;
                }           
            }
            
            
        }


        public override void Draw(SpriteBatch spritebatch)
        {
            base.Draw(spritebatch);
            if (item != null)
            {
                spritebatch.Draw(item.IconGfx, Position - new Vector2(item.IconGfx.Width / 2, item.IconGfx.Height / 2), ObjectColor);               
            }
        }

        /// <summary>
        /// Draws the icon through the other overload. For stacks above 1 it then draws a black
        /// shadow of the count, followed by the count in lime when full or white otherwise, aligned
        /// to the icon's lower-right corner.
        /// </summary>
        public override void Draw(SpriteBatch spritebatch, SpriteFont font)
        {
            Draw(spritebatch);
            if (item != null && item.Stack > 1)
            {                
                spritebatch.DrawString(font, item.Stack.ToString(), Position + new Vector2(item.IconGfx.Width / 2 + 2, item.IconGfx.Height / 2 + 7) - font.MeasureString(item.Stack.ToString()), Color.Black);
                if(item.Stack == item.MaxStack)
                    spritebatch.DrawString(font, item.Stack.ToString(), Position + new Vector2(item.IconGfx.Width / 2 + 0, item.IconGfx.Height / 2 + 5) - font.MeasureString(item.Stack.ToString()), Color.Lime);
                else
                    spritebatch.DrawString(font, item.Stack.ToString(), Position + new Vector2(item.IconGfx.Width / 2 + 0, item.IconGfx.Height / 2 + 5) - font.MeasureString(item.Stack.ToString()), Color.White);
            }
        }
    }
}
