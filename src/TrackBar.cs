/*
 * A horizontal slider made of a background box, 20 pixels tall and centred on Position, and a
 * draggable tracker button. Update starts a drag when the tracker reports Hold, and until the left
 * button is released it maps the mouse x across the box to Current, between Min and Max.
 * UpdateTracker works the other way and places the tracker for a Current set from outside. Max
 * must not be zero, because both mappings divide by it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MeltaTix
{
    class TrackBar : Object
    {

        private Button Tracker;
        private Rectangle Box;
        private bool Hold;
        /// <summary>
        /// Min is fixed at 1, so after any clamp Current is at least 1.
        /// </summary>
        private int Min = 1;
        public int Max = 1;
        public int Current = 1;
        public TrackBar()
        {

        }
        public TrackBar(Vector2 Position, int Width, int Max)
        {
            this.Max = Max;

            this.Position = Position;
            this.Box = new Rectangle((int)Position.X - Width / 2, (int)Position.Y - 10, Width, 20);
            this.Gfx = Storage.Content.Load<Texture2D>("Buttons\\TrackBarBack");

            this.Tracker = new Button { Gfx = Storage.Content.Load<Texture2D>("Buttons\\TrackBar"), Position = Position };
            this.Tracker.Position.X -= Width / 2;

            this.Tracker.UpdateBox();
        }

        public void UpdateTracker()
        {
            // Maps Current to x with integer division. With Box.X 100, width 200, Max 10 and
            // Current 4, x = 4*200/10 + 100 = 180. The result is then clamped inside the box.
            Tracker.Position.X = Current * Box.Width / Max + Box.X;
            if (Tracker.Position.X > Box.X + Box.Width)
                Tracker.Position.X = Box.X + Box.Width;
            if (Tracker.Position.X < Box.X)
                Tracker.Position.X = Box.X;

            Tracker.UpdateBox();

            // Current is clamped only after the tracker is placed. An out-of-range value therefore
            // puts the tracker at the box edge, and Current itself is pulled back here.
            if (Current > Max)
                Current = Max;
            else if (Current < Min)

                Current = Min;
        }

        public void Update(GameTime gameTime, PlayerInput Input)
        {
            this.Tracker.Update(gameTime, Input);
            // The drag latches in this field and only a released left button clears it, so
            // dragging goes on whatever Tracker.Hold reports afterwards.
            if (Tracker.Hold)
                Hold = true;

            if (Hold)
            {
                // On the box above, mouse x 180 gives (180−100)*10/200 = 4. Left of the box the
                // result is zero or negative and is clamped up to Min below.
                Current = (Input.CurrentMouseState.X - Box.X) * Max / Box.Width;

                Tracker.Position.X = Current * Box.Width / Max + Box.X;
                if (Tracker.Position.X > Box.X + Box.Width)
                    Tracker.Position.X = Box.X + Box.Width;
                if (Tracker.Position.X < Box.X)
                    Tracker.Position.X = Box.X;

                Tracker.UpdateBox();

                if (Current > Max)
                    Current = Max;
                else if (Current < Min)

                    Current = Min;

                if (Input.CurrentMouseState.LeftButton == ButtonState.Released)
                    Hold = false;
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Gfx, Box, Color.White);
            spriteBatch.Draw(Tracker.Gfx, Tracker.Box, Color.White);
        }
    }
}
