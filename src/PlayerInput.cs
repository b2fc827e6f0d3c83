/*
 * Polls mouse and keyboard each frame, keeping the previous frame's state beside the current one
 * so a change between frames can be detected. It also moves its own Position and a 1 by 1 Pointer
 * rectangle to the mouse.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
#endregion

namespace MeltaTix
{
    /// <summary>
    /// Klasse für alle Benutzereingaben
    /// </summary>
    class PlayerInput : Object
    {
        public MouseState PreviousMouseState = Mouse.GetState();
        public KeyboardState PreviousKeyboardState = Keyboard.GetState();

        public Texture2D StandardGfx;

        public MouseState CurrentMouseState;
        public KeyboardState CurrentKeyboardState;
        public Rectangle Pointer = new Rectangle(1, 1, 1, 1);

        public PlayerInput()
        {
            Position = new Vector2(200, 200);
            Angle = (float)Math.PI * 1.5f;
        }

        public void LoadGraphics(ContentManager Content)
        {
            StandardGfx = Content.Load<Texture2D>("Icons\\MouseSword");
            // The texture becomes the mouse cursor, with its hotspot at the top-left pixel.
            Mouse.SetCursor(MouseCursor.FromTexture2D(StandardGfx, 0, 0));

            RestoreGfx();
        }

        //Überprüft die Benutzereingaben
        public void Update(GameTime gameTime)
        {
            // Current is copied into Previous before polling. Reversing these steps would make
            // both states equal and hide every change.
            PreviousKeyboardState = CurrentKeyboardState;
            PreviousMouseState = CurrentMouseState;

            CurrentMouseState = Mouse.GetState();
            CurrentKeyboardState = Keyboard.GetState();
            
            Position = new Vector2(CurrentMouseState.X, CurrentMouseState.Y);
          
            Pointer.Y = CurrentMouseState.Y;
            Pointer.X = CurrentMouseState.X;
        }

        public void RestoreGfx()
        {
            this.Gfx = StandardGfx;
        }

    }
}
