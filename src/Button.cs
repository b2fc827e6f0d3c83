/*
 * A clickable screen button. LoadGraphics loads the normal, hover and pressed textures and derives
 * the hit Box from them. Update reads the mouse each frame to set Hover, Hold and Click, and Draw
 * picks the texture from those flags. LoadGraphics must run before Update or Draw, because Box and
 * the textures come from it. UpdateBox must be called again whenever Position changes.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MeltaTix
{
    class Button : Object
    {
        public string text;
        public Rectangle Box;
        public Texture2D GfxHover;
        public Texture2D GfxHold;
        public bool Hover;
        public bool Hold;
        public bool Click;

        public virtual void LoadGraphics()
        {
            Gfx = Storage.Content.Load<Texture2D>("Buttons\\TitleScreenButton");
            GfxHover = Storage.Content.Load<Texture2D>("Buttons\\TitleScreenButtonHover");
            GfxHold = Storage.Content.Load<Texture2D>("Buttons\\TitleScreenButtonClick");
            UpdateBox();
        }

        public void UpdateBox()
        {
            // Box is centred on Position: a 200x60 texture at (400,300) gives the rectangle
            // (300,270,200,60).
            Box = new Rectangle((int)Position.X - Gfx.Width / 2, (int)Position.Y - Gfx.Height / 2, Gfx.Width, Gfx.Height);
        }

        //Click is true only in the update where the left button is released on the box
        public virtual void Update(GameTime gameTime, PlayerInput Input)
        {
            bool hover = Box.Contains(Input.CurrentMouseState.X, Input.CurrentMouseState.Y);
            // The hover sound plays only in the frame the pointer enters the box, not on every
            // frame it stays there.
            if (hover && !Hover)
                Storage.SoundButtonHover.Play(Storage.SoundEffectVolume, 0, 0);
            Hover = hover;
            Hold = Hover && Input.CurrentMouseState.LeftButton == ButtonState.Pressed;
            bool click = Hover && Input.CurrentMouseState.LeftButton == ButtonState.Released && Input.PreviousMouseState.LeftButton == ButtonState.Pressed;
            if (click && !Click)
                Storage.SoundButtonClick.Play(Storage.SoundEffectVolume, 0, 0);
            Click = click;
        }

        public virtual void Draw(SpriteBatch spritebatch)
        {
            // Pressed wins over hover, and hover wins over the plain texture.
            spritebatch.Draw(Hold ? GfxHold : Hover ? GfxHover : Gfx, Box, ObjectColor);
        }

        public virtual void Draw(SpriteBatch spritebatch, SpriteFont font)
        {
            Draw(spritebatch);
            if (text != null)
                spritebatch.DrawString(font, text, new Vector2(Position.X - text.Length * 7, Position.Y - 16), ObjectColor);
        }

        public void Exit()
        {
            Gfx = GfxHover = GfxHold = null;
        }
    }
}
