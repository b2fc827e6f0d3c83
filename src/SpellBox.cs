/*
 * Runs a drag-and-drop spell screen: clicking an archive slot picks up its spell, clicking an
 * equipped slot drops the held spell there, and clicking another archive slot swaps the two. Load
 * must run before Update or Draw, which use the slot arrays and description box it sets up.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MeltaTix
{
    class SpellBox : StatusScreenBox
    {
        bool SomethingClicked = false;
        Vector2 PointerPosition;

        public SpellDescriptionBox descriptionBox;
        public Spell HoldSpell;
        public SpellSlot[] SpellArchive;
        public SpellSlot[] EquiptedSpells;

        public void Load(SpellSlot[] SpellArchive, SpellSlot[] EquiptedSpells, Hero hero)
        {
            descriptionBox = new SpellDescriptionBox() { MagicControl = hero.MagicControl, MagicDamage = hero.MagicDamage };
            descriptionBox.Load(Storage.Content);
            GfxBackround = Storage.Content.Load<Texture2D>(@"Backrounds\MenuEquipmentScreen");
            base.Load(Storage.Content);
            this.SpellArchive = SpellArchive;
            this.EquiptedSpells = EquiptedSpells;
        }
        public override void Update(GameTime gameTime, PlayerInput Input)
        {
            PointerPosition = Input.Position;
            // Both are cleared each frame, so the description shows only a spell held or hovered
            // this frame.
            SomethingClicked = false;
            descriptionBox.spell = null;

            if (HoldSpell != null)
                descriptionBox.ChangeSpell(HoldSpell);



            for (int i = 0; i < EquiptedSpells.Length; i++)
            {
                EquiptedSpells[i].Update(gameTime, Input);

                if (EquiptedSpells[i].Hover && EquiptedSpells[i].spell != null) descriptionBox.ChangeSpell(EquiptedSpells[i].spell);


                // Equipping copies the held spell; the archive slot keeps it, so one spell can
                // fill several equipped slots. Clicking an equipped slot with nothing held changes
                // nothing.
                if (EquiptedSpells[i].Click && HoldSpell != null)
                {
                    EquiptedSpells[i].spell = HoldSpell;
                    HoldSpell = null;
                }
            }

            for (int i = 0; i < SpellArchive.Length; i++)
            {
                SpellArchive[i].Update(gameTime, Input);

                if (SpellArchive[i].Click)
                {
                    SomethingClicked = true;
                    if (HoldSpell != null)
                    {
                        // Finds the held spell's own slot by reference and trades contents:
                        // holding A from slot 0 and clicking slot 3 with B leaves B in 0 and A in
                        // 3. If no slot holds it, the hold stays.
                        for (int j = 0; j < SpellArchive.Length; j++)
                            if (HoldSpell == SpellArchive[j].spell)
                            {
                                SpellArchive[j].spell = SpellArchive[i].spell;
                                SpellArchive[i].spell = HoldSpell;
                                HoldSpell = null;
                                break;
                            }
                    }
                    else
                        HoldSpell = SpellArchive[i].spell;
                }

                if (SpellArchive[i].Hover && SpellArchive[i].spell != null) descriptionBox.ChangeSpell(SpellArchive[i].spell);
            }

            // A fresh left press that hit no archive slot drops the hold; only archive clicks set
            // SomethingClicked.
            if ((Input.CurrentMouseState.LeftButton == ButtonState.Pressed && Input.PreviousMouseState.LeftButton == ButtonState.Released) && !SomethingClicked) HoldSpell = null;
        }
        public override void Draw(SpriteBatch spriteBatch, SpriteFont font)
        {
            base.Draw(spriteBatch, font);

            for (int i = 0; i < SpellArchive.Length; i++)
                SpellArchive[i].Draw(spriteBatch, font);
            for (int i = 0; i < EquiptedSpells.Length; i++)
                EquiptedSpells[i].Draw(spriteBatch, font);

            descriptionBox.Draw(spriteBatch, font);

            // Drawn last so the held icon sits above the slots, centered on the pointer.
            if (HoldSpell != null)
            {
                spriteBatch.Draw(HoldSpell.IconGfx, PointerPosition - new Vector2(HoldSpell.IconGfx.Width / 2, HoldSpell.IconGfx.Height / 2), Color.White);
            }
        }
    }
}
