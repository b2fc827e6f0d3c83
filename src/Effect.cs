/*
 * Plays a sprite-sheet animation once, or in a loop, and then retires itself. The texture is split
 * into a Pic by Pic grid of equal cells. Each UpdateDrawRectangle call moves one frame forward and
 * picks the matching cell as the source rectangle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MeltaTix
{
	internal class Effect : AnimatedObject
	{
		public Effect()
		{
		}

		public Effect(Texture2D Gfx, float Size, Vector2 Position, int Pic, int AnimationSpeed)
		{
			// Playback starts at frame 1, not frame 0.
			this.Frame = 1;
			this.Gfx = Gfx;
			this.Size = Size;
			this.Position = Position;
			this.Pic = Pic;
			this.AnimationSpeed = AnimationSpeed;
			// The cell size is the texture size divided by Pic on each axis, so a 300x300 sheet
			// with Pic 3 gives 100x100 cells.
			this.Height = Gfx.Height / Pic;
			this.Width = Gfx.Width / Pic;
			this.IsAnimated = true;
			this.DrawRectangle = new Rectangle(this.Frame % Pic * this.Width, this.Frame / Pic * this.Height, this.Width, this.Height);
			base.LoadGraphics();
			// IsLooping is assigned after base.LoadGraphics, so after construction the effect
			// plays once unless a caller changes this.
			this.IsLooping = false;
		}

		public override void UpdateDrawRectangle()
		{
			this.Frame++;
			// With Pic 3 there are 9 cells, so frame 9 is the first index past the last cell.
			if(this.Frame >= this.Pic * this.Pic)
			{
				if(this.IsLooping)
				{
					this.Frame = 0;
				}
				else
				{
					this.IsAnimated = false;
					this.IsAlive = false;
				}
			}
			// The frame index maps to column Frame % Pic and row Frame / Pic; with Pic 3, frame 4
			// gives column 1 and row 1.
			this.DrawRectangle = new Rectangle(this.Frame % this.Pic * this.Width, this.Frame / this.Pic * this.Height, this.Width, this.Height);
		}
	}
}
