/*
 * A round clickable icon: Update hit-tests the mouse against a circle of radius Radie around
 * Position and sets hover and one-shot click flags that callers read, and Draw swaps in the hover
 * texture and overlays shadowed text.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace MeltaTix
{
    class IconButton : Icon
    {

        public Color TextColor = Color.White;
        public Texture2D GfxHover;

        public bool Hover = false;
        public bool Click = false;
        public bool ClickRight = false;


        public override void LoadGraphics() {
            this.Gfx = Storage.Content.Load<Texture2D>("Icons\\Icon");
            this.GfxHover = Storage.Content.Load<Texture2D>("Icons\\IconHover");
            // The hit circle reaches 4 pixels past half the icon's width, e.g. a 40-pixel icon
            // gives Radie 24.
            this.Radie = 4 + Gfx.Width/ 2;

        }

        public void Update(GameTime gameTime, PlayerInput Input) {
            if (Vector2.Distance(Position, Input.Position) < Radie) {
                Hover = true;                
                // Click is true only on the update where the button goes from released to pressed,
                // so holding the button does not repeat it.
                if (Input.CurrentMouseState.LeftButton == ButtonState.Pressed && Input.PreviousMouseState.LeftButton == ButtonState.Released)
                {
                    Click = true;
                }
                else Click = false;

                if (Input.CurrentMouseState.RightButton == ButtonState.Pressed && Input.PreviousMouseState.RightButton == ButtonState.Released) {
                    ClickRight = true;
                }
                else ClickRight = false;

            }

            else {
                Hover = false;
                Click = false;
                ClickRight = false;
            }


        }

        public override void Draw(SpriteBatch spritebatch) {
            if (Hover && GfxHover != null) spritebatch.Draw(GfxHover, Position, null, ObjectColor, 0, new Vector2(Gfx.Width / 2, Gfx.Height / 2), Size, SpriteEffects.None, 1);

            else base.Draw(spritebatch);
        }

        public override void Draw(SpriteBatch spritebatch, SpriteFont font) {
            Draw(spritebatch);
            if (this.text != null) {
                // Text is drawn twice, a black copy 2 right and 1 down as a shadow under the
                // coloured copy; with Radie 24 the coloured text sits at offset (7, 6) and the
                // shadow at (9, 7).
                spritebatch.DrawString(font, text, Position + new Vector2(15 - Radie / 4, Radie / 2 -5), Color.Black);
                spritebatch.DrawString(font, text, Position + new Vector2(13 - Radie / 4, Radie / 2 - 6), TextColor);
            }
        }
    }
}
