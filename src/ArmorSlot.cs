/*
 * An inventory slot button for one armour category: it shows a category-specific backing icon,
 * draws the equipped armour's icon over it, and can show a stack count as button text.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MeltaTix
{
    class ArmorSlot : IconButton
    {
        public Armor armor = null;
        public Armor.ArmorTypes ArmorType;

        public int MaxStack = 0;
        public int Stack = 1;

        public ArmorSlot(Armor.ArmorTypes ArmorType) {
            this.ArmorType = ArmorType;
        }

        /// <summary>
        /// Base loading runs first so its generic icon and the radius derived from it are set; the
        /// switch then replaces Gfx for the three listed categories, and any other category keeps
        /// the generic icon.
        /// </summary>
        public override void LoadGraphics() {
            base.LoadGraphics();
            if (armor != null) {
                armor.LoadGraphics();
            }
            switch (ArmorType) {
                case Armor.ArmorTypes.Armor: Gfx = Storage.Content.Load<Texture2D>("Icons\\IconBody");
                    break;
                case Armor.ArmorTypes.Gloves: Gfx = Storage.Content.Load<Texture2D>("Icons\\IconGloves");
                    break;
                case Armor.ArmorTypes.Boots: Gfx = Storage.Content.Load<Texture2D>("Icons\\IconBoots");
                    break;
            }
        }

        public void UpdateStack() {
            text = Stack.ToString();
        }


        public override void Draw(SpriteBatch spritebatch) {
            base.Draw(spritebatch);
            if (armor != null) {
                spritebatch.Draw(armor.IconGfx, Position - new Vector2(armor.IconGfx.Width / 2, armor.IconGfx.Height / 2), ObjectColor );
            }
        }
    }
}
