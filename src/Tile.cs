/*
 * Base map tile that draws a 50x50 texture cell centred on its world position. It is scaled by
 * zoom and placed relative to the camera offset.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MeltaTix
{
	internal class Tile : Object
	{
		public Tile()
		{
			this.DrawRectangle = new Rectangle(0, 0, 50, 50);
		}

		public override void Draw(SpriteBatch spritebatch, Vector2 DrawOffset, float Zoom)
		{
			if (this.Gfx != null)
			{
				// The origin (25,25) is the centre of the default 50x50 source rectangle.
				// Subclasses with other sizes override Draw.
				spritebatch.Draw(this.Gfx, (this.Position - DrawOffset) * Zoom + MainGame.ScreenSize / 2f, this.DrawRectangle, Color.White, 0f, new Vector2(25f, 25f), this.Size * Zoom, SpriteEffects.None, 0f);
			}
		}

		/// <summary>
		/// Rect is separate from DrawRectangle, which selects the texture region to draw.
		/// </summary>
		public Rectangle Rect;

		public Rectangle DrawRectangle;

		public bool IsAnimated = false;
	}
}
