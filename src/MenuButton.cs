/*
 * Draws a menu button centred on its Position. Its texture is loaded by a name suffix. It is
 * dimmed unless hovered or selected.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace MeltaTix
{
    class MenuButton:Button
    {
        public bool Selected;
        public MenuButton()
        {

        }

        public void LoadGraphics(ContentManager Content, string LoadLocation)
        {

            // The asset name is the fixed prefix plus LoadLocation, for example
            // "Buttons\\ButtonsStart" for "Start".
            Gfx = Content.Load<Texture2D>("Buttons\\Buttons"+LoadLocation);
            // Box is centred on Position, so Position must be set before this call.
            Box = new Rectangle((int)Position.X - Gfx.Width/2, (int)Position.Y - Gfx.Height/2, Gfx.Width, Gfx.Height);
        }
        public override void Draw(SpriteBatch spritebatch)
        {

           

            // Gray tints the texture only when the button is neither hovered nor selected. Either
            // state draws it in ObjectColor.
            if (!Hover && !Selected)
            {
                spritebatch.Draw(Gfx, Box, Color.Gray);
            }
            else
            {
                spritebatch.Draw(Gfx, Box, ObjectColor);
            }
        }
    }
}
