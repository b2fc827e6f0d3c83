/*
 * An icon button for a spell slot that draws the spell's icon over the button. An empty slot,
 * where spell is null, shows only the plain button.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;

namespace MeltaTix
{
    class SpellSlot : IconButton
    {
        public Spell spell;
        public override void LoadGraphics()
        {
            base.LoadGraphics();
        }
        public override void Draw(SpriteBatch spritebatch)
        {
            base.Draw(spritebatch);

            if (spell != null)
            {
            // The icon is drawn after the button so it sits on top, and half its size is
            // subtracted so it is centred on Position.
            spritebatch.Draw(spell.IconGfx, Position - new Vector2(spell.IconGfx.Width / 2, spell.IconGfx.Height / 2),ObjectColor);
            }
        }
    }
}
