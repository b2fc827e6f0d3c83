/*
 * An Object drawn centred on Position and scaled by Size, with optional text beside it.
 * LoadGraphics keeps any Gfx set beforehand and loads the default icon only when none is set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MeltaTix
{
    class Icon : Object
    {
        public string text;

        public virtual void LoadGraphics()
        {
            if (Gfx == null)
                Gfx = Storage.Content.Load<Texture2D>("Icons\\Icon");
        }

        public virtual void Draw(SpriteBatch spritebatch)
        {
            spritebatch.Draw(Gfx, Position, null, ObjectColor, 0, new Vector2(Gfx.Width / 2, Gfx.Height / 2), Size, SpriteEffects.None, 1);
        }

        public virtual void Draw(SpriteBatch spritebatch, SpriteFont font)
        {
            Draw(spritebatch);
            if (text != null)
            {
                // The text starts at the icon's scaled right edge and is centred vertically on it;
                // the black copy, 2 pixels down and right, is drawn first as a shadow.
                Vector2 TextPosition = Position + new Vector2(Gfx.Width * Size / 2, -font.MeasureString(text).Y / 2);
                spritebatch.DrawString(font, text, TextPosition + new Vector2(2, 2), Color.Black);
                spritebatch.DrawString(font, text, TextPosition, Color.White);
            }
        }
    }
}
