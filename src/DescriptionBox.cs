/*
 * Draws a name and, 30 pixels below, a description passed through TextBox.parseText with width
 * 650, both in black.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
#endregion

namespace MeltaTix
{
    class DescriptionBox
    {
        public string Name = null;
        public string Description = null;

        public Vector2 Position;

        public virtual void Load(ContentManager Content)
        {
            // Load must run before Draw to set Position, 330 pixels left of screen centre and 430
            // down.
            Position = new Vector2(MainGame.ScreenSize.X/2 - 330, 430);
        }
        public virtual void Draw(SpriteBatch spriteBatch, SpriteFont font)
        {
            spriteBatch.DrawString(font, Name, Position, Color.Black);
            spriteBatch.DrawString(font, TextBox.parseText(Description, font, 650), Position + new Vector2(0, 30), Color.Black);
        }
    }
}
