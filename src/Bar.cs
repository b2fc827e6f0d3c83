/*
 * Draws a fill bar sized by a current value as a percentage of a maximum, with a "current / max"
 * caption on top. LoadGraphics must run before Draw, and Update sets both the fill width and the
 * caption.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace MeltaTix
{
    class Bar
    {
        public Texture2D GfxBackround;
        public Texture2D Gfx;
        public Vector2 Position;
        public int Value = 100;
        public Color ObjectColor = new Color(255, 255, 255, 255);
        public string text = " ";

        public Bar()
        {

        }
        public virtual void Update(int Value, int MaxValue)
        {
            // Integer math, so Update(37, 50) gives 3700 / 50 = 74 pixels of fill, and a MaxValue
            // of 0 throws.
            this.Value = Value*100/MaxValue;

            // Uses the parameter rather than the percentage field, so the caption shows the raw
            // numbers.
            text = Value + " / " + MaxValue;
        }
        public void LoadGraphics()
        {
            Gfx = Storage.TexBar;
            GfxBackround = Storage.TexBarBackround;
        }
        public void Draw(SpriteBatch spriteBatch, SpriteFont font)
        {
            spriteBatch.Draw(GfxBackround, Position - new Vector2(3f, 3f), Color.White);
            Rectangle rect = new Rectangle(0, 0, Value, Gfx.Height);
            spriteBatch.Draw(Gfx, Position, rect, ObjectColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);

            spriteBatch.DrawString(font, text, Position + new Vector2(6f, -3f), Color.White);
        }
    }
}
