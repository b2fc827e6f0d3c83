/*
 * A description panel for the selected spell: it shows name, wrapped description, gold value,
 * effect strength and mana cost, using MagicDamage and MagicControl that the caller must set
 * before Draw.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;


namespace MeltaTix
{
    class SpellDescriptionBox: DescriptionBox
    {

        /// <summary>
        /// Icon positions are read from MainGame.ScreenSize when the box is constructed, so it must
        /// be created after MainGame.LoadContent has set the viewport.
        /// </summary>
        public Icon IconMagicEffect = new Icon() { Position = new Vector2(MainGame.ScreenSize.X / 2 + 40, 445) };
        public Icon IconMagicConsume = new Icon() { Position = new Vector2(MainGame.ScreenSize.X / 2 + 140, 445) };
        public Icon IconGold = new Icon() { Position = new Vector2(MainGame.ScreenSize.X / 2 + 240, 445) };

        public float MagicDamage;
        public float MagicControl;

        public Spell spell = null;

        public override void Load(ContentManager Content) {

            IconMagicEffect.Gfx = Content.Load<Texture2D>("Icons\\IconDamageMagic");
            IconMagicConsume.Gfx = Content.Load<Texture2D>("Icons\\IconMagicControl");
            IconGold.Gfx = Content.Load<Texture2D>("Icons\\IconGold");
            base.Load(Content);
        }

        public void ChangeSpell(Spell spell) {
            this.spell = spell;
        }

        public override void Draw(SpriteBatch spriteBatch, SpriteFont font) {
            // With no spell set, by ChangeSpell(null) or never calling it, nothing is drawn.
            if (spell != null) {
                spriteBatch.DrawString(font, spell.Name, this.Position, Color.Black);
                spriteBatch.DrawString(font, TextBox.parseText(spell.Description, font, 650), this.Position + new Vector2(0, 30), Color.Black);

                IconGold.Draw(spriteBatch);
                // Drawn twice, black offset by 2 pixels under the gold copy, as a shadow.
                spriteBatch.DrawString(font, spell.GoldValue.ToString(), this.Position + new Vector2(592, 4), Color.Black);
                spriteBatch.DrawString(font, spell.GoldValue.ToString(), this.Position + new Vector2(590, 2), Color.Gold);

                IconMagicEffect.Draw(spriteBatch);
                spriteBatch.DrawString(font, (spell.MagicEffect * MagicDamage).ToString(), Position + new Vector2(390, 2), Color.Black);

                IconMagicConsume.Draw(spriteBatch);
                // Cost is (MagicConsume × MagicDamage)^1.63 / MagicControl rounded to a whole
                // number, e.g. 4 × 5 = 20, 20^1.63 ≈ 132, over 10 gives 13.
                spriteBatch.DrawString(font, Math.Round((float)Math.Pow(spell.MagicConsume * MagicDamage, 1.63) / MagicControl, 0).ToString(), Position + new Vector2(490, 2), Color.Black);
            }

        }
    }
}
