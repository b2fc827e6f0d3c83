/*
 * An icon button that carries Name and Description text. LoadGraphics loads the IconLevelUp
 * texture through Storage.Content, so Storage.Content must be set first, and it sets Radie to 30.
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
    class EvolveButton : IconButton
    {
        public string Name;
        public string Description;

        public override void LoadGraphics()
        {
            this.Gfx = Storage.Content.Load<Texture2D>("Icons\\IconLevelUp");
            this.Radie = 30;
        }
    }
}
