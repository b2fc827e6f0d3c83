/*
 * Sets up the arrow icon with the shared arrow texture at half scale. It places the icon 90 pixels
 * left of the screen's horizontal center and 40 pixels from the top, then runs the base icon
 * setup.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
namespace MeltaTix
{
    class ArrowIcon : Icon
    {
        public ArrowIcon()
        {
 
        }
        public override void LoadGraphics()
        {
            Gfx = Storage.TexIconArrows;
            Size = 0.5f;
            Position = new Vector2(MainGame.ScreenSize.X / 2 - 90, 40);
            base.LoadGraphics();
        }
    }      
}
