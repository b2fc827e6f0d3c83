/*
 * Pairs a check box with a track bar placed at the box's center. The track bar exists only after
 * LoadGraphics, so Update and Draw must not run before it. Stack must be set beforehand, because
 * its value is read only then. The base box is updated and drawn before its track bar.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

//A CheckBox that also holds a Trackbar, updated and drawn together with it.
namespace MeltaTix
{
    class TrackCheckBox : CheckBox
    {
        public TrackBar trackBar;
        public int Stack;

        public override void LoadGraphics()
        {
            base.LoadGraphics();
            // Box.Center gives integer X and Y, which are converted to floats for the Vector2
            // position.
            trackBar = new TrackBar(new Vector2(this.Box.Center.X, this.Box.Center.Y), 300, Stack);
        }

        public override void Update(GameTime gametime, PlayerInput Input)
        {
            base.Update(gametime, Input);
            trackBar.Update(gametime, Input);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
            trackBar.Draw(spriteBatch);
        }
    }
}
