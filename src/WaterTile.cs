/*
 * A tile whose walk type is water, on layer 1, with a Draw override that draws nothing.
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
    class WaterTile : ObjectTile
    {
        public WaterTile()
        {
            this.Layer = 1f;
            this.onWalk = OnWalk.Water;
        }
        public WaterTile(Rectangle Rect)
        {
            this.Layer = 1f;
            this.onWalk = OnWalk.Water;
            this.Rect = Rect;
            // Radie is half the width and Position is the rectangle's centre, so Rect (0,0,64,32)
            // gives Radie 32 and Position (32,16). The parameterless constructor leaves Rect,
            // Radie and Position unset.
            this.Radie = Rect.Width / 2;
            this.Position = new Vector2(Rect.X + Rect.Width / 2, Rect.Y + Rect.Height / 2);
        }

        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spritebatch, Vector2 DrawOffset, float Zoom)
        {
            
        }
    }
}
