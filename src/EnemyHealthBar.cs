/*
 * A coloured health bar drawn over a unit. Update turns the current and maximum value into a 0–100
 * fill and a colour, and Draw crops the bar texture to that fill and draws it over a background.
 * LoadGraphics must run before Draw because Draw uses the textures and origin it sets.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MeltaTix
{
    /// <summary>
    ///     A healthbar that is above players and enemies heads.
    /// </summary>
    internal class EnemyHealthBar : Object
    {
        public Texture2D GfxBackround;
        public Vector2 BackroundPosition;
        public Vector2 Origin;
        public int Value = 100;
        public float YOffset = 0;

        public EnemyHealthBar()
        {
            ObjectColor.B = 50;
            ObjectColor.R = 50;
        }

        public void LoadGraphics()
        {
            BackroundPosition = new Vector2(3, 3)*Size;
            Gfx = Storage.TexBar;
            GfxBackround = Storage.TexBarBackround;
            Origin = new Vector2(Gfx.Width/2, Gfx.Height/2);
        }

        public virtual void Update(int Value, int MaxValue)
        {
            // Integer percent, for example 7 of 13 gives 700 / 13 = 53; MaxValue must not be zero
            // or the integer division throws.
            this.Value = Value*100/MaxValue;

            // With blue held at 50, the bar is greenish above 80 %, yellowish from 40 % to 80 %
            // once red is raised, and reddish below 40 % once green is dropped.
            if ((float) Value/(float) MaxValue < 0.8)
            {
                ObjectColor.R = 255;
            }
            else
            {
                ObjectColor.R = 50;
            }

            if ((float) Value/(float) MaxValue < 0.4)
            {
                ObjectColor.G = 0;
            }
            else
            {
                ObjectColor.G = 255;
            }
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 DrawOffset, float Zoom)
        {
            spriteBatch.Draw(GfxBackround, (Position - DrawOffset - BackroundPosition) * Zoom + MainGame.ScreenSize / 2 - new Vector2(0, YOffset), null, Color.White, 0.0f, Origin * Zoom, Size * Zoom, SpriteEffects.None, 0);
          
            // Only the first Value pixels of the bar texture are drawn, so the fill narrows as
            // health drops.
            var Box = new Rectangle(0, 0, Value, Gfx.Height);
            spriteBatch.Draw(Gfx, (Position - DrawOffset) * Zoom + MainGame.ScreenSize / 2 - new Vector2(0, YOffset), Box, ObjectColor, 0, Origin * Zoom, Size * Zoom, SpriteEffects.None, 0);
        }

        
    }
}
