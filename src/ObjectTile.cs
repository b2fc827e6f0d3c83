/*
 * Builds map objects from a numeric index. The index sets the texture, the collision rectangle,
 * the walk behaviour and how the object is drawn. Indexes below 1000 load a texture from the
 * summer objects folder. Other indexes get a fixed 50x50 rectangle and no texture. Draw uses the
 * same world-to-screen mapping as Tile, with the sprite rotated around its centre.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace MeltaTix
{
	internal class ObjectTile : Tile
	{
		/// <summary>
		/// Walk behaviour defaults to Square; the constructor changes it for specific indexes.
		/// </summary>
		public OnWalk onWalk = OnWalk.Square;

		public enum OnWalk
		{
			Square,
			Circle,
			Slow,
			Enter,
			Water
		}

		public ObjectTile()
		{
			// Only this constructor sets Layer to 1; the indexed constructor sets Layer only for
			// indexes 1 and 20.
			this.Layer = 1f;
		}

		public ObjectTile(Rectangle Rect, int Index)
		{
			if(Index < 1000)
			{
				this.Gfx = Storage.Content.Load<Texture2D>("Terain\\Summer\\Objects\\" + Index);
				// Rect is a struct parameter, so resizing it here changes only the local copy
				// until it is stored below.
				Rect.Width = this.Gfx.Width;
				Rect.Height = this.Gfx.Height;
			}
			else
			{
				Rect.Width = 50;
				Rect.Height = 50;
			}
			this.Rect = Rect;
			// Radie is half the width, so a 50-wide object gets radius 25.
			this.Radie = Rect.Width / 2;
			this.Position = new Vector2(Rect.X + Rect.Width / 2, Rect.Y + Rect.Height / 2);
			this.DrawRectangle = new Rectangle(0, 0, Rect.Width, Rect.Height);
			if(Index == 1 || Index == 2 || Index == 5 || Index == 7 || Index == 8 || Index == 9 || Index == 1001)
			{
				this.onWalk = OnWalk.Circle;
			}
			if(Index == 12)
			{
				this.onWalk = OnWalk.Slow;
			}
			if(Index == 1 || Index == 20)
			{
				// These indexes read Gfx, so they rely on the texture branch above. Their radius
				// drops to a quarter of the texture width. Angle gets a random integer from 0 to
				// 19, since the upper bound of Next is exclusive.
				this.Radie = this.Gfx.Width / 4;
				this.Layer = 0f;
				this.Angle = Storage.random.Next(0, 20);
			}
			if(Index == 19)
			{
				this.onWalk = OnWalk.Enter;
			}
			if(Index == 3)
			{
				// Shrinks the collision rectangle inward. A 200x160 texture at (100,100) gives
				// (130,150,140,100). DrawRectangle keeps the full texture.
				this.Rect = new Rectangle(Rect.X + 30, Rect.Y + 50, Rect.Width - 60, this.Gfx.Height - 60);
			}
		}

		public override void Draw(SpriteBatch spritebatch, Vector2 DrawOffset, float Zoom)
		{
			if (this.Gfx != null)
			{
				// Screen position is (Position - DrawOffset) * Zoom plus half the screen. Position
				// (300,200), offset (250,200), zoom 2 and an 800x600 screen give (500,300).
				spritebatch.Draw(this.Gfx, (this.Position - DrawOffset) * Zoom + MainGame.ScreenSize / 2f, this.DrawRectangle, Color.White, this.Angle + MathHelper.PiOver2, new Vector2(this.Rect.Width / 2, this.Rect.Height / 2), this.Size * Zoom, SpriteEffects.None, 0f);
			}
		}
	}
}
