/*
 * Wraps a Button whose label shows the value; each click the button reports flips the value.
 * Position must be set before LoadGraphics, because the button copies it then and computes its box
 * from it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MeltaTix
{
    //An option that is switched between yes and no by clicking it
    class YesNoBox
    {
        public bool value;
        public Vector2 Position;
        Button button;
        SpriteFont font;

        public void LoadGraphics()
        {
            font = Storage.Content.Load<SpriteFont>("MenuFont");
            button = new Button() { Position = Position };
            button.LoadGraphics();
        }

        public void Update(GameTime gameTime, PlayerInput Input)
        {
            button.Update(gameTime, Input);
            if (button.Click)
                value = !value;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // The label is set just before drawing, so it always matches the current value.
            button.text = value ? "Yes" : "No";
            button.Draw(spriteBatch, font);
        }
    }
}
