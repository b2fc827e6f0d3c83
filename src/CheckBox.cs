/*
 * Provides a centered confirmation dialog with Ok and Cancel buttons, and a high score variant of
 * it. LoadGraphics loads the font, background and buttons, and must run before Update or Draw.
 * Update forwards input to both buttons and treats a fresh Enter press as Ok. The high score
 * variant loads the saved scores, inserts and sorts the new score, copies the typed text into that
 * score's name every frame, and saves the list on a background thread once Ok is clicked.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace MeltaTix
{
    class CheckBox
    {
        public SpriteFont font;
        public string text;
        public Rectangle Box;
        Texture2D Gfx;
        public Button Yes;
        public Button No;
        public virtual void LoadGraphics()
        {
            font = Storage.Content.Load<SpriteFont>("MenuFont");
            Gfx = Storage.Content.Load<Texture2D>("Backrounds\\CheckBox");
            // Centers the box on screen: with a 1280 wide screen and a 600 wide image, X is (1280
            // - 600) / 2 = 340.
            Box = new Rectangle((MainGame.ScreenRect.Width - Gfx.Width)/2,(MainGame.ScreenRect.Height - Gfx.Height)/2,Gfx.Width,Gfx.Height);
            Yes = new Button() { Position = MainGame.ScreenSize / 2 +  new Vector2(170, 170), text = "Ok" };
            No = new Button() { Position = MainGame.ScreenSize / 2 + new Vector2(-170, 170), text = "Cancel" };
            Yes.LoadGraphics();
            No.LoadGraphics();
        }
        public virtual void Update(GameTime gametime, PlayerInput Input)
        {
            Yes.Update(gametime, Input);
            No.Update(gametime, Input);
            // Comparing against the previous frame's state means holding Enter down counts only
            // once, on the frame the key goes down.
            if (Input.CurrentKeyboardState.IsKeyDown(Keys.Enter) && Input.PreviousKeyboardState.IsKeyUp(Keys.Enter))
            {
                // Setting Ok's Click flag directly lets code that checks Yes.Click treat Enter the
                // same way as a mouse click.
                Yes.Click = true;
            }
        }
        public virtual void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Gfx, Box, Color.White);
            spriteBatch.DrawString(font, text, new Vector2(100 + Box.X, 50 + Box.Y), Color.White);
            Yes.Draw(spriteBatch,font);
            No.Draw(spriteBatch,font);
        }

    }
    class HighScoreBox : CheckBox
    {
        List<Score> HighScores = new List<Score>();
        public TextBox textBox;
        Score score;
        SpriteFont Scorefont;
        /// <summary>
        /// This overload takes the score. The parameterless base LoadGraphics leaves textBox and
        /// score unset, yet Update and Draw use both of them.
        /// </summary>
        public void LoadGraphics(ContentManager Content, int score)
        {
            HighScores = Score.LoadScores(HighScores);
            this.score = new Score() { Value = score };
            base.LoadGraphics();
            textBox = new TextBox();
            textBox.Load(Content);
            textBox.Position = MainGame.ScreenSize / 2 - new Vector2(190, 140);
            Scorefont = Content.Load<SpriteFont>("ScoreFont");
            // The new score joins the loaded list before sorting, so it is drawn at its ranked
            // place among the saved scores.
            HighScores.Add(this.score);
            Score.Sort(HighScores);
        }
        public override void Update(GameTime gametime, PlayerInput Input)
        {
            base.Update(gametime, Input);
            textBox.Update(gametime, Input);
            // The name follows the text box every frame, so the list drawn in Draw shows the new
            // entry's name as it is typed.
            score.Name = textBox.text;
            if (Yes.Click)
            {
                score.Name = textBox.text;
                // Saving runs on a separate thread, and a new thread starts on every Update in
                // which Yes.Click is true.
                new System.Threading.Thread(new System.Threading.ThreadStart(SaveScores)).Start();
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
            textBox.Draw(spriteBatch, Scorefont);
            string ScoreText = string.Format("Score: {0:000000000}", score.Value);
            // Two black copies, offset two pixels diagonally on either side of the white text,
            // give the score a dark edge.
            spriteBatch.DrawString(Scorefont, ScoreText, MainGame.ScreenSize / 2 + new Vector2(-182, -102), Color.Black);
            spriteBatch.DrawString(Scorefont, ScoreText, MainGame.ScreenSize / 2 + new Vector2(-178, -98), Color.Black);
            spriteBatch.DrawString(Scorefont, ScoreText, MainGame.ScreenSize / 2 + new Vector2(-180, -100), Color.White);
            spriteBatch.DrawString(Scorefont, "Highscores:", MainGame.ScreenSize / 2 + new Vector2(-180, -50), Color.White);
            for(int i =0;i<HighScores.Count;i++)
            {
                // Only the name is skipped when it is null. The value on the next statement is
                // drawn for every entry, and each entry takes a 25 pixel row.
                if(HighScores[i].Name != null)
                spriteBatch.DrawString(font, HighScores[i].Name, MainGame.ScreenSize / 2 + new Vector2(-180, 25 * i), Color.White);
                // Right-aligns each value: subtracting its measured width from 240 makes every
                // number end 240 pixels right of the screen center.
                spriteBatch.DrawString(font, HighScores[i].Value.ToString(), MainGame.ScreenSize / 2 + new Vector2(240 - font.MeasureString(HighScores[i].Value.ToString()).X, 25 * i), Color.White);
            }
        }
        void SaveScores()
        {
            Score.SaveScores(HighScores);
        }
    }
}
