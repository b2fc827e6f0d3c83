/*
 * Base for status-screen panels. It holds a background texture and the rectangle it fills; Update
 * does nothing, and Draw stretches the background over Box with no tint.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace MeltaTix
{
    class StatusScreenBox
    {
        public Texture2D GfxBackround;
        public Rectangle Box;

        //Starts above the screen; PlayerInfo.Intro slides it 514 pixels down to y 60
        public void Load(ContentManager Content)
        {
            // GfxBackround must be assigned before this call, because its width and height size
            // the box and centre it horizontally.
            Box = new Rectangle(MainGame.ScreenBounds.Width / 2 - GfxBackround.Width / 2, -454, GfxBackround.Width, GfxBackround.Height);
        }

        public virtual void Update(GameTime gameTime, PlayerInput Input)
        {
        }

        public virtual void Draw(SpriteBatch spriteBatch, SpriteFont font)
        {
            spriteBatch.Draw(GfxBackround, Box, Color.White);
        }
    }
}
