/*
 * A dialog box at the bottom of the screen between a hero and an ally. The text is wrapped to the
 * box width and split into pages of two lines each. Each update reveals the current page one
 * character at a time, and a fresh Space press either finishes the page at once or moves on.
 * Dismissing the last page switches the game to the status screen for the ally, which must then be
 * a ShopKeeper. The static font must be set before a Dialog is built, because the constructor
 * already uses it to wrap the text.
 */
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;

namespace MeltaTix
{
    class Dialog
    {
       private Character CharacterAlly;
       private Hero CharacterUser;
       private Rectangle Box;
       private Texture2D Gfx;
       private List<string> WholeDialogText;
       private string DialogText="";
       private double Time=0;
       private int TextPosition = 0;
        public Dialog(Hero User, Character Ally, string Text)
        {
            // An 800×150 box, centred horizontally and resting on the bottom edge of the screen.
            Box = new Rectangle(MainGame.ScreenBounds.Width / 2-400, MainGame.ScreenBounds.Height - 150, 800, 150);
            CharacterUser = User;
            CharacterAlly = Ally;
            Gfx = Storage.TexCheckBoxBackground;
            WholeDialogText = SeparateText(Text);
        }
        public GameOn.GameState Update(GameTime gameTime,PlayerInput Input, GameOn.GameState State)
        {
            // Both characters' angles are recomputed from the two positions with a 0.1 factor each
            // frame, and the hero's weapon copies the hero's angle.
            CharacterUser.Angle = CharacterUser.CalculateAngle(CharacterUser.Position, CharacterAlly.Position, CharacterUser.Angle, 0.1f);
            CharacterUser.WeaponEquipted.Angle = CharacterUser.Angle;
            CharacterAlly.Angle = CharacterAlly.CalculateAngle(CharacterUser.Position, CharacterAlly.Position, CharacterAlly.Angle, 0.1f);
            Time += gameTime.ElapsedGameTime.TotalMilliseconds;
            if (TextPosition < WholeDialogText[0].Length)
            {
                // Time resets to 0 rather than subtracting 10, so at most one character appears
                // per update. At about 16 ms per frame that means one character each frame.
                if (Time > 10)
                {
                    Time = 0;
                    TextPosition++;
                    DialogText = WholeDialogText[0].Substring(0,TextPosition);
                }
                // Space counts only on the frame it goes down (down now and up before), so holding
                // it cannot skip several pages.
                if (Input.CurrentKeyboardState.IsKeyDown(Keys.Space) && Input.PreviousKeyboardState.IsKeyUp(Keys.Space))
                {
                    TextPosition = WholeDialogText[0].Length;
                    DialogText = WholeDialogText[0];
                }
            }
            else if (Input.CurrentKeyboardState.IsKeyDown(Keys.Space) && Input.PreviousKeyboardState.IsKeyUp(Keys.Space))
                State = ContinueText(State);
            return State;

        }
        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Gfx, Box, Color.White);
            spriteBatch.DrawString(font, DialogText, new Vector2(Box.X+50, Box.Y + 50), Color.White);
        }
        private GameOn.GameState ContinueText(GameOn.GameState State)
        {
            if (WholeDialogText.Count > 1)
            {
                WholeDialogText.RemoveAt(0);
                TextPosition = 0;
                Time = 0;
            }else
            {
                // On the last page the state switches to StatusScreen, and the Intro runs on its
                // own new thread. The cast throws InvalidCastException if the ally is not a
                // ShopKeeper.
                CharacterUser.PlayerUpdateThread = new Thread(new ThreadStart(CharacterUser.PlayerUpdate));
                State = GameOn.GameState.StatusScreen;
                CharacterUser.Info.statusScreen = new StatusScreen();
                CharacterUser.Info.statusScreen.Load(CharacterUser,(ShopKeeper) CharacterAlly);
                new Thread(new ThreadStart(CharacterUser.Info.Intro)).Start();
            }

                return State;
        }

        public List<string> SeparateText(string Text)
        {
            List<string> CurrentList = new List<string>();
            // The text is wrapped to 750 pixels, 50 less than the box width.
            Text = TextBox.parseText(Text, font, Box.Width - 50);
            int Lines = 0;
            int Current = 0;
            while (Current < Text.Length-1)
            {
                if (Text.Substring(Current, 1) == "\n")
                    Lines++;
                // On the second newline, the text before it becomes one page and is removed
                // together with that newline. For example, "a\nb\nc" yields "a\nb", and "c"
                // remains.
                if (Lines == 2)
                {
                    CurrentList.Add(Text.Substring(0, Current));
                    Text= Text.Remove(0, Current+1 );
                    Current = Lines = 0;
                    continue;
                }
                Current++;
            }
            // Whatever is left, which may be shorter than two lines, becomes the final page.
            CurrentList.Add(Text);
            return CurrentList;

        }
        public static SpriteFont font;
    }
}
