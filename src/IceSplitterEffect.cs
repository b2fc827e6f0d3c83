/*
 * Configures a non-looping Effect from a fixed stored texture. The setup runs in LoadGraphics
 * rather than in the constructor.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MeltaTix
{
	internal class IceSplitterEffect : Effect
	{
		public override void LoadGraphics()
		{
			this.Size = 1.5f;
			this.Frame = 1;
			this.Gfx = Storage.TexIceSplitterEffect;
			// A Pic of 3 makes a 3x3 grid, so UpdateDrawRectangle retires the effect when the
			// frame reaches 9.
			this.Pic = 3;
			this.AnimationSpeed = 22;
			this.Height = this.Gfx.Height / this.Pic;
			this.Width = this.Gfx.Width / this.Pic;
			this.IsAnimated = true;
			this.DrawRectangle = new Rectangle(this.Frame % this.Pic * this.Width, this.Frame / this.Pic * this.Height, this.Width, this.Height);
			base.LoadGraphics();
			// Assigned after base.LoadGraphics so playback ends after one pass.
			this.IsLooping = false;
		}

		public IceSplitterEffect()
		{
		}
	}
}
