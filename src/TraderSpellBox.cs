using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MeltaTix
{
    /// <summary>
    /// A spell shop panel. It updates each offered spell slot, shows the held or hovered spell in
    /// the description box, and opens a confirmation box when a slot is clicked. The confirmation,
    /// the description box and the held spell live on the hero's status screen and are reached
    /// through properties, so other screens share them. While a confirmation is open, slot input is
    /// skipped. Answering yes puts the pending spell into the first empty slot of the hero's own
    /// archive and deducts its gold.
    /// </summary>
    class TraderSpellBox : StatusScreenBox
    {
        private IconButton GoldIcon;
        private IconButton EXPIcon;
        private bool SomethingClicked = false;
        /// <summary>
        /// The spell waiting for a yes. It is set only when the hero can afford it and is cleared
        /// on either answer.
        /// </summary>
        private Spell BuyingSpell;
        private Vector2 PointerPosition;
        public SpellSlot[] SpellArchive;
        private Hero hero;
        private SpellSlot clickedSlot;
        /// <summary>
        /// A non-null value means a dialog is open; setting it to null closes the dialog.
        /// </summary>
        private CheckBox check { get { return this.hero.Info.statusScreen.checkBox; } set { this.hero.Info.statusScreen.checkBox = value; } }
        private SpellDescriptionBox descriptionBox { get { return this.hero.Info.statusScreen.SpellCharacter.descriptionBox; } set { this.hero.Info.statusScreen.SpellCharacter.descriptionBox = value; } }
        public Spell HoldSpell { get { return this.hero.Info.statusScreen.SpellCharacter.HoldSpell; } set { this.hero.Info.statusScreen.SpellCharacter.HoldSpell = value; } }

        public void Load(SpellSlot[] SpellArchive, Hero hero)
        {
            this.GfxBackround = Storage.Content.Load<Texture2D>("Backrounds\\MenuShop");

            this.hero = hero;
            this.SpellArchive = SpellArchive;
            // Placed at y 60 straight away, rather than starting above the screen like StatusBox.
            this.Box = new Rectangle(MainGame.ScreenBounds.Width / 2 - GfxBackround.Width / 2, 60, GfxBackround.Width, GfxBackround.Height);

            /* Gold */
            GoldIcon = new IconButton { Gfx = Storage.Content.Load<Texture2D>("Icons\\IconGold"), text = hero.Gold.ToString() };
            GoldIcon.Position = new Vector2(MainGame.ScreenSize.X / 2 + 230, 80);

            /* Experiance */
            EXPIcon = new IconButton { Gfx = Storage.Content.Load<Texture2D>("Icons\\IconExperiance"), text = hero.Experiance.ToString() };
            EXPIcon.Position = new Vector2(MainGame.ScreenSize.X / 2 + 120, 80);
        }

        public override void Update(GameTime gameTime, PlayerInput Input)
        {
            // Only the gold text is refreshed each frame; the experience text keeps its Load
            // value.
            GoldIcon.text = hero.Gold.ToString();

            PointerPosition = Input.Position;
            if (check == null)
            {
                SomethingClicked = false;
                // The held spell is shown first, so a slot hovered later in the loop replaces it
                // for this frame.
                if (HoldSpell != null)
                    descriptionBox.ChangeSpell(HoldSpell);

                for (int i = 0; i < SpellArchive.Length; i++)
                {
                    SpellArchive[i].Update(gameTime, Input);

                    CheckIfBuySellSpell(SpellArchive[i]);

                    if (SpellArchive[i].Hover && SpellArchive[i].spell != null)
                        descriptionBox.ChangeSpell(SpellArchive[i].spell);
                }
            }
            else
            {
                check.Update(gameTime, Input);
                // For the message-only dialogs BuyingSpell is null, so yes just closes them. When
                // no archive slot is empty, nothing is added and no gold is taken, but the dialog
                // still closes.
                if (check.Yes.Click)
                {
                    if (BuyingSpell != null)
                    {
                        for (int i = 0; i < hero.Info.SpellArchive.Length; i++)
                            if (hero.Info.SpellArchive[i].spell == null)
                            {
                                hero.Info.SpellArchive[i].spell = BuyingSpell;
                                // Gold was checked at click time and is not checked again here.
                                hero.Gold -= BuyingSpell.GoldValue;
                                break;
                            }
                    }
                    check = null;
                    BuyingSpell = null;
                }
                else if (check.No.Click)
                {
                    check = null;
                    BuyingSpell = null;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch, SpriteFont font)
        {
            base.Draw(spriteBatch, font);
            for (int i = 0; i < SpellArchive.Length; i++)
                SpellArchive[i].Draw(spriteBatch, font);

            GoldIcon.Draw(spriteBatch, font);
            EXPIcon.Draw(spriteBatch, font);

            // The gold amount is drawn over the gold icon, 13 pixels right and 6 pixels up, in
            // gold colour.
            spriteBatch.DrawString(font, GoldIcon.text, GoldIcon.Position + new Vector2(13, -6), Color.Gold);
        }

        /// <summary>
        /// Acts only on a clicked slot that holds a spell. A name the hero already knows shows a
        /// message and returns before the price is checked.
        /// </summary>
        private void CheckIfBuySellSpell(SpellSlot spell)
        {
            if (spell.Click)
            {
                SomethingClicked = true;
                if (spell.spell != null)
                {
                    for (int i = 0; i < hero.Info.SpellArchive.Length; i++)
                    {
                        if (hero.Info.SpellArchive[i].spell != null && spell.spell.Name == hero.Info.SpellArchive[i].spell.Name)
                        {
                            check = new CheckBox { text = "You already master that spell!" };
                            check.LoadGraphics();
                            return;
                        }
                    }

                    // A price equal to the hero's gold is allowed, so 50 gold buys a 50-gold
                    // spell.
                    if (spell.spell.GoldValue > hero.Gold)
                    {
                        check = new CheckBox { text = "You don't have enough gold!" };
                        check.LoadGraphics();
                    }
                    else
                    {
                        check = new CheckBox { text = "Do you want to learn " + spell.spell.Name + "?\nIt will cost you " + spell.spell.GoldValue + " gold." };
                        check.LoadGraphics();
                        BuyingSpell = spell.spell;
                    }

                }
            }
        }
    }
}
