/*
 * A name-entry box of up to 12 characters, plus a word-wrapping helper. Update compares this
 * frame's keyboard with the previous one and turns each newly pressed key into an edit: backspace,
 * space, a letter, or a top-row digit. Draw centres the text on the background texture that Load
 * fetches and positions. The static parseText breaks a string into lines no wider than a given
 * pixel width.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MeltaTix
{
    class TextBox
    {
       
        public Vector2 Position = new Vector2(200,450);

        public string text = "";
    
        Texture2D GfxBackround;

        public void Load(ContentManager Content)
        {
            GfxBackround = Content.Load<Texture2D>("Backrounds\\TextBox");
            // The box is centred horizontally and sits 50 pixels below the middle of the screen.
            Position = MainGame.ScreenSize / 2 + new Vector2(-GfxBackround.Width / 2, 50);
        }

        public void Update(GameTime gameTime, PlayerInput Input)
        {
            Keys[] pressedKeys = Input.CurrentKeyboardState.GetPressedKeys();
            foreach (Keys key in pressedKeys)
            {
                // Only keys that were up last frame count, so a held key types once.
                if (Input.PreviousKeyboardState.IsKeyUp(key))
                {
                    // Backspace works at any length. Space and characters are refused once the
                    // text reaches 12.
                    if (key == Keys.Back && text.Length > 0)
                    {
                        text = text.Remove(text.Length - 1, 1);
                    }
                    else if (key == Keys.Space && text.Length < 12)
                    {
                        //Leerzeichen...
                        text = text + " ";
                    }
                    else if (text.Length < 12)
                    {
                        // Keys with single-character names are the letters A to Z. They are
                        // lowercased unless left Shift is held, and only left Shift is checked.
                        if (key.ToString().Length == 1)
                        {
                            if (!Input.CurrentKeyboardState.IsKeyDown(Keys.LeftShift))
                            {
                                text = text + key.ToString().ToLower();
                            }
                            else
                            {
                                text = text + key.ToString();
                            }
                        }
                        else if (key.ToString().Substring(0, 1) == "D" && key.ToString().Length == 2)
                        {
                            // Top-row digits are named D0 to D9, so dropping the D leaves the
                            // digit. For example, D7 adds "7". Longer names such as NumPad7 add
                            // nothing.
                            text = text + key.ToString().Remove(0, 1);
                        }

                        

                    }

                }
            }
        }

        public void Draw(SpriteBatch spriteBatch, SpriteFont font)
        {
            spriteBatch.Draw(GfxBackround, Position, Color.White);
            // The text is centred on the point 200 right and 20 below Position. For example, text
            // 80 pixels wide starts 160 pixels right of Position.
            spriteBatch.DrawString(font, text, Position + new Vector2(200, 20) - font.MeasureString(text) / 2, Color.White);
        }

        public static string parseText(string text, SpriteFont font, double Width)
        {
            // nötige, leere variablen zur Bearbeitung erzeugen
            string StdMassOneLine = string.Empty;
            // This collects finished lines, each ending in a newline, while StdMassOneLine builds
            // the current line.
            string StdMassFullWidth = string.Empty;

            // text in einzelne Wörter, welche durch ein Leerzeichen getrennt sind, auftrennen
            foreach (string StdWord in text.Split(' '))
            {
                // Länge der bisherigen Zeile + neues Wort wird gemessen
                Vector2 fontVector = font.MeasureString(StdMassOneLine + StdWord);

                // Wenn die zu bearbeitende Zeile länger als die Übergegebene länge ist,
                // dann Zeilenvorschub (newline)
                if (fontVector.X > Width)
                {


                    // The word that overflowed is not dropped. It starts the new line below. If
                    // the first word alone is wider than Width, an empty first line is emitted. A
                    // word wider than Width still goes on a line by itself.
                    StdMassFullWidth = StdMassFullWidth + StdMassOneLine + "\n";
                    StdMassOneLine = string.Empty;
                }
                // der Zeile wird das untersuchte Wort + ein Leerzeichen hinzugefügt
                StdMassOneLine = StdMassOneLine + StdWord + ' ';
            }

            // The last, unfinished line is appended without a newline. Every line, including this
            // one, keeps a trailing space.
            return StdMassFullWidth + StdMassOneLine;

        }
    }
}
