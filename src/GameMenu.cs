/*
 * Shows an in-game menu of four buttons that fade in, plus an exit confirmation. The menu has two
 * modes, decided by whether checkbox.text is null. While it is null, the buttons update, and an
 * Exit click fills in the confirmation text, switching modes. While set, only the checkbox
 * updates: Yes ends the process and No clears the text to return. LoadGraphics must run before
 * Update, because the confirmation text is wrapped with the font it loads.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Threading;

namespace MeltaTix
{
    class GameMenu
    {
        /// <summary>
        /// Buttons sit in a column at screen centre, 0, 50, 100 and 150 px down. They start fully
        /// transparent black so FadeIn can raise them.
        /// </summary>
        public Button Resume = new Button() { Position = MainGame.ScreenSize / 2 , text = "Resume ", ObjectColor = new Color(0,0,0,0)};
        public Button CharacterScreen = new Button() { Position = MainGame.ScreenSize / 2 + new Vector2(0, 50), text = "Character", ObjectColor = new Color(0, 0, 0, 0) };
        public Button MainMenu = new Button() { Position = MainGame.ScreenSize / 2 + new Vector2(0, 100), text = "Main Menu ", ObjectColor = new Color(0, 0, 0, 0) };
        public Button Exit = new Button() { Position = MainGame.ScreenSize / 2 + new Vector2(0, 150), text = "Exit", ObjectColor = new Color(0, 0, 0, 0) };


        private CheckBox checkbox = new CheckBox();

        private SpriteFont font;
        public void LoadGraphics(Microsoft.Xna.Framework.Content.ContentManager Content)
        {
            Resume.LoadGraphics();
            CharacterScreen.LoadGraphics();
            MainMenu.LoadGraphics();
            Exit.LoadGraphics();
            checkbox.LoadGraphics();

            font = Content.Load<SpriteFont>("MenuFont");
            (new Thread(new ThreadStart(FadeIn))).Start();
        }
        public GameMenu()
        {


        }
        private void FadeIn()
        {
            // The step grows by one each pass, so each channel rises by 1 + 2 + … + 22 = 253. That
            // fits in a byte and takes about 22 × 30 ms ≈ 0.66 s.
            byte incr = 1;
            for (int i = 0; i < 22; i++)
            {
                Resume.ObjectColor.A += incr;
                Resume.ObjectColor.B += incr;
                Resume.ObjectColor.R += incr;
                Resume.ObjectColor.G += incr;

                CharacterScreen.ObjectColor.A += incr;
                CharacterScreen.ObjectColor.B += incr;
                CharacterScreen.ObjectColor.R += incr;
                CharacterScreen.ObjectColor.G += incr;

                MainMenu.ObjectColor.A += incr;
                MainMenu.ObjectColor.B += incr;
                MainMenu.ObjectColor.R += incr;
                MainMenu.ObjectColor.G += incr;

                Exit.ObjectColor.A += incr;
                Exit.ObjectColor.B += incr;
                Exit.ObjectColor.G += incr;
                Exit.ObjectColor.R += incr;
                incr++;
                System.Threading.Thread.Sleep(30);

            }
        }
        public void Update(GameTime gameTime, PlayerInput Input)
        {


            if (checkbox.text == null)
            {
                // Resume, CharacterScreen and MainMenu are updated here, but their Click flags are
                // not read in this class.
                Resume.Update(gameTime, Input);
                CharacterScreen.Update(gameTime, Input);
                MainMenu.Update(gameTime, Input);
                Exit.Update(gameTime, Input);
                if (Exit.Click)
                {
                    // The flag is cleared so the click is handled once.
                    Exit.Click = false;
                    // Text is wrapped to a width of 450 using the menu font. Setting it switches
                    // the menu into confirmation mode.
                    checkbox.text = TextBox.parseText("Do you want to exit the game? Everything will be saved.", font ,450);
                }
            }
            else
            {
                checkbox.Update(gameTime, Input);
                if (checkbox.Yes.Click)
                {
                    // Ends the process immediately with exit code 1.
                    Environment.Exit(1);
                }
                if (checkbox.No.Click)
                {
                    checkbox.text = null;
                }
            }
        }
        public void Draw(SpriteBatch spriteBatch)
        {
            Resume.Draw(spriteBatch, font);
            
            CharacterScreen.Draw(spriteBatch, font);
            MainMenu.Draw(spriteBatch, font);
            Exit.Draw(spriteBatch, font);

            // The checkbox is drawn after the buttons, so it appears over them only while
            // confirming.
            if (checkbox.text != null)
            {
                checkbox.Draw(spriteBatch);
            }
        }
    }
}
