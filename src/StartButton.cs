/*
 * Places the title screen's start button 200 below screen centre, loads its normal, held and hover
 * textures, and sizes its hit box to the normal texture.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace MeltaTix
{
    class StartButton : Button
    {
        public override void LoadGraphics()
        {
            Position = MainGame.ScreenSize/2 + new Vector2(0, 200);
            Gfx = Storage.Content.Load<Texture2D>("Buttons\\TitleScreenButton");
            GfxHold = Storage.Content.Load<Texture2D>("Buttons\\TitleScreenButtonClick");
            GfxHover = Storage.Content.Load<Texture2D>("Buttons\\TitleScreenButtonHover");
                // The box is centred on Position, so a 200x80 texture at (400,500) gives a box at
                // (300,460).
                Box = new Rectangle(
                    (int)Position.X - Gfx.Width / 2,
                    (int)Position.Y - Gfx.Height / 2,
                    Gfx.Width,
                    Gfx.Height);
        }
    }
}
