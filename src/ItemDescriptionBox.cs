/*
 * Shows the item last passed to ChangeItem: its name, its description, its price, and either
 * weapon damage and attack speed or armor values, each beside an icon. Load creates and places the
 * icons and then lets the base set the text Position, so it must run before Draw. Draw replaces
 * the base version, reads the item instead of Name and Description, and draws nothing when no item
 * is set.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
#endregion

namespace MeltaTix
{
    class ItemDescriptionBox: DescriptionBox
    {
        public Icon IconSword;
        public Icon IconKnives;
        public Icon IconStaff;
        public Icon IconBow;
        public Icon IconAxe;
        public Icon IconSpear;

        public Icon IconAttackSpeed;
        public Icon IconGold;
        public Icon IconAddedArmor;
        public Icon IconMagicArmor;

        /// <summary>
        /// Multiplier on GoldValue before display, so GoldValue 100 with PriceAjuster 0.5 shows 50.
        /// </summary>
        public float PriceAjuster = 1;
        public Item item;

        public override void Load(ContentManager Content)
        {
            // All six weapon-type icons share one spot because DrawWeaponTypeIcon draws only the
            // one matching the weapon.
            IconSword = new Icon { Position = new Vector2(MainGame.ScreenSize.X/2 + 40 , 445) };
            IconKnives = new Icon { Position = new Vector2(MainGame.ScreenSize.X/2 + 40 , 445) };
            IconStaff = new Icon { Position = new Vector2(MainGame.ScreenSize.X / 2 + 40, 445) };
            IconBow = new Icon { Position = new Vector2(MainGame.ScreenSize.X/2 + 40 , 445) };
            IconAxe= new Icon { Position = new Vector2(MainGame.ScreenSize.X /2+ 40, 445) };
            IconSpear = new Icon { Position = new Vector2(MainGame.ScreenSize.X/2 + 40, 445) };

            IconAttackSpeed = new Icon { Position = new Vector2(MainGame.ScreenSize.X /2 +140, 445) };
            IconGold = new Icon { Position = new Vector2(MainGame.ScreenSize.X /2 +240, 445) };

            // Armor icons reuse the spots of the weapon-type and attack-speed icons, since one
            // ItemType value selects only one of the two stat blocks.
            IconAddedArmor = new Icon { Position = new Vector2(MainGame.ScreenSize.X /2 + 40, 445) };
            IconMagicArmor = new Icon { Position = new Vector2(MainGame.ScreenSize.X /2 + 140, 445) };

            IconAttackSpeed.Gfx = Content.Load<Texture2D>("Icons\\IconAttackSpeed");
            IconSword.Gfx = Content.Load<Texture2D>("Icons\\IconSword");
            IconSpear.Gfx = Content.Load<Texture2D>("Icons\\IconSpear");
            IconKnives.Gfx = Content.Load<Texture2D>("Icons\\IconKnives");
            IconStaff.Gfx = Content.Load<Texture2D>("Icons\\IconStaff");
            IconBow.Gfx = Content.Load<Texture2D>("Icons\\IconBow");
            IconAxe.Gfx = Content.Load<Texture2D>("Icons\\IconAxe");
            IconGold.Gfx = Content.Load<Texture2D>("Icons\\IconGold");
            IconAddedArmor.Gfx = Content.Load<Texture2D>("Icons\\IconDefence");
            IconMagicArmor.Gfx = Content.Load<Texture2D>("Icons\\IconMagicDefence");

            // Called last. The base sets Position at ScreenSize.X/2 - 330, 430, and the text
            // offsets in Draw are relative to it.
            base.Load(Content);
        }

        public void ChangeItem(Item item)
        {
            this.item = item;
        }
        public override void Draw(SpriteBatch spriteBatch, SpriteFont font)
        {
            if (item != null)
            {
                spriteBatch.DrawString(font, this.item.Name, Position, Color.Black);
                spriteBatch.DrawString(font, TextBox.parseText(this.item.Description, font, 650), Position + new Vector2(0, 30), Color.Black);

                IconGold.Draw(spriteBatch);
                // The price is drawn twice: black, 2 pixels right and down, behind the gold text
                // as a shadow.
                spriteBatch.DrawString(font, ((item.GoldValue)*PriceAjuster).ToString(), Position + new Vector2(592, 4), Color.Black);
                spriteBatch.DrawString(font, ((item.GoldValue)*PriceAjuster).ToString(), Position + new Vector2(590, 2), Color.Gold);
                if (item.ItemType == Item.ItemTypes.Weapon)
                {
                    DrawWeaponTypeIcon(spriteBatch);
                    // The icons sit at Position.X + 370, + 470 and + 570, and each number is drawn
                    // 20 pixels right of its icon, for example damage at + 390.
                    spriteBatch.DrawString(font, item.Damage.ToString(), Position + new Vector2(390, 2), Color.Black);

                    IconAttackSpeed.Draw(spriteBatch);
                    spriteBatch.DrawString(font, item.AttackSpeed.ToString(), Position + new Vector2(490, 2), Color.Black);

                }

                if (item.ItemType == Item.ItemTypes.Armor)
                {
                    // An item whose ItemType is Armor must be an Armor object, or the cast throws
                    // InvalidCastException.
                    var armor = (Armor)item;

                    IconAddedArmor.Draw(spriteBatch);
                    spriteBatch.DrawString(font, armor.AddedArmor.ToString(), Position + new Vector2(390, 2), Color.Black);

                    IconMagicArmor.Draw(spriteBatch);
                    spriteBatch.DrawString(font, armor.MagicArmor.ToString(), Position + new Vector2(490, 2), Color.Black);
                }

                
            }
        }

        private void DrawWeaponTypeIcon(SpriteBatch spriteBatch)
        {
            // The same holds for Weapon, and a weapon type not listed draws no icon.
            var weapon = (Weapon)item;
            switch(weapon.WeaponType)
            {
                case Weapon.WeaponTypes.Bow:
                    IconBow.Draw(spriteBatch);
                    break;
                case Weapon.WeaponTypes.Knives:
                    IconKnives.Draw(spriteBatch);
                    break;
                case Weapon.WeaponTypes.Sword:
                    IconSword.Draw(spriteBatch);
                    break;
                    case Weapon.WeaponTypes.Axe:
                    IconAxe.Draw(spriteBatch);
                    break;
                case Weapon.WeaponTypes.Spear:
                    IconSpear.Draw(spriteBatch);
                    break;
                case Weapon.WeaponTypes.Staff:
                    IconStaff.Draw(spriteBatch);
                    break;
            }
        }
    }
}
