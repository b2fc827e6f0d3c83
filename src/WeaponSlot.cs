/*
 * An icon button that can hold a weapon and a stack count. Loading and drawing pass through to the
 * weapon when one is set. UpdateStack must be called after Stack changes for the label to match.
 * The weapon icon is centred on Position by subtracting half its size, so a 32×32 icon starts at
 * Position minus (16, 16).
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MeltaTix
{
    class WeaponSlot : IconButton
    {
        public Weapon weapon;
        public int MaxStack = 0;
        public int Stack = 1;
        public override void LoadGraphics()
        {
            base.LoadGraphics();
            if (weapon != null)
                weapon.LoadGraphics();
        }
        public void UpdateStack()
        {
            text = Stack.ToString();
        }
        public override void Draw(SpriteBatch spritebatch)
        {
            base.Draw(spritebatch);
            if (weapon != null)
                spritebatch.Draw(weapon.IconGfx, Position - new Vector2(weapon.IconGfx.Width / 2, weapon.IconGfx.Height / 2), ObjectColor);
        }
    }
}
