/*
 * A resolution picker button. LoadGraphics lists the screen sizes the display can hold, with one
 * clickable row for each, and preselects the entry matching MainGame.ScreenSize. Update opens or
 * shuts the list when the box is clicked, takes a row click as the new selection, and shuts the
 * list on any left-button release. Draw shows the chosen size and, while the list is open, the
 * rows.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MeltaTix
{
    class DropDownBox:Button
    {


        public List<Vector2> Resolutions = new List<Vector2>();
        List<Button> ResolutionButtons = new List<Button>();


        Texture2D GfxBox;
        Rectangle ItemBox;


        public int SelectedResolutionIndex;

        private bool Active = false;

        public override void LoadGraphics()
        {

             Gfx = Storage.Content.Load<Texture2D>("Buttons\\DropDownBox");
             GfxHover = Storage.Content.Load<Texture2D>("Buttons\\DropDownBox");
             GfxHold = Storage.Content.Load<Texture2D>("Buttons\\DropDownBox");
            
            GfxBox = Storage.Content.Load<Texture2D>("Backrounds\\DarkSquare");

            // Box is centred on Position, so Position must be set before LoadGraphics; the rows
            // and ItemBox below are laid out from Box.
            Box = new Rectangle((int)Position.X - Gfx.Width / 2, (int)Position.Y - Gfx.Height / 2, Gfx.Width, Gfx.Height);

            GetResolutions();
            // The list area sits directly above the box; with 5 sizes it starts 160 px above Box.Y
            // and is 160 px tall.
            ItemBox = new Rectangle(Box.X, Box.Y - (Resolutions.Count - 1) * 40, 250, (Resolutions.Count - 1) * 40);
            
            for (int i = 0; i < Resolutions.Count; i++)
            {
                // If no size matches the current screen size, the index stays 0 and text stays
                // null, so Draw shows no label.
                if (Resolutions[i].X == MainGame.ScreenSize.X && Resolutions[i].Y == MainGame.ScreenSize.Y)
                {
                    SelectedResolutionIndex = i;
                    UpdateText();
                }
            }


         
        }

        private void GetResolutions()
        {
            // 800x600 is always offered; each other size is offered only if AddResolution finds
            // that neither its width nor its height exceeds the display mode. On a 1920x1080
            // display this keeps 800x600, 1024x768, 1280x1024, 1600x900 and 1920x1080.
            Resolutions.Add(new Vector2(800, 600)); 
            AddResolution(1024, 768);
            AddResolution(1280, 1024);
            AddResolution(1600, 900);
            AddResolution(1600, 1200);
            AddResolution(1920, 1080);
            AddResolution(1920, 1200);
            AddResolution(2560, 1600);


            bool AddScreenSize = true;
            for (int i = 0; i < Resolutions.Count; i++)
            {
                if (Resolutions[i].X == GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width && Resolutions[i].Y == GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height)
                {
                    AddScreenSize = false;
                    
                }
            }

            // The display's own size is appended when none of the listed sizes matches it exactly,
            // so it can always be picked.
            if (AddScreenSize == true)
            {
                Resolutions.Add(new Vector2(GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width, GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height));
            } 
            
            for (int i = 0; i < Resolutions.Count; i++)
            {
                // Rows are 30 px apart, starting at the top of ItemBox, which reserves 40 px per
                // entry beyond the first.
                ResolutionButtons.Add(new Button() { Box = new Rectangle(Box.X, Box.Y - (Resolutions.Count - 1) * 40 + i * 30, 250, 30)});
            }
        }

        private void AddResolution(int Width, int Height)
        {
            if(!(GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width < Width || GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height < Height))
                Resolutions.Add(new Vector2(Width, Height));
        }


        public override void Update(GameTime gametime, PlayerInput Input)
        {
            base.Update(gametime, Input);

            if (Active == true)
            {
                // Rows are processed before the close check below, so a click on a row records its
                // size before the list is shut in the same frame.
                for (int i = 0; i < ResolutionButtons.Count; i++)
                {
                    ResolutionButtons[i].Update(gametime, Input);
                    if (ResolutionButtons[i].Click == true)
                    {
                        SelectedResolutionIndex = i;
                        UpdateText();
                    }
                }
            }

            // A click on the box flips the list open or shut and is cleared so it is handled only
            // once.
            if (Click == true)
            {
                if (Active == false) Active = true;
                else Active = false;
                Click = false;
            }
            else
            {
                // Any other left-button release, on a row or elsewhere, closes the list.
                if (Input.CurrentMouseState.LeftButton == ButtonState.Released && Input.PreviousMouseState.LeftButton == ButtonState.Pressed)
                    Active = false;
            }
        }

        public override void Draw(SpriteBatch spritebatch, SpriteFont font)
        {
            base.Draw(spritebatch, font);
            // Offsetting by 7 px per character roughly centres the label on Position.
            if(text != null) spritebatch.DrawString(font, text, new Vector2(Position.X - text.Length * 7, Position.Y - 16), Color.White);

            if (Active == true)
            {
                spritebatch.Draw(GfxBox, ItemBox, Color.White);
              
                for (int i = 0; i < ResolutionButtons.Count; i++)
                {
                    if (ResolutionButtons[i].Hover == true)
                    {
                        spritebatch.Draw(GfxBox, ResolutionButtons[i].Box, Color.ForestGreen);
                    }
                }
                for (int i = 0; i < Resolutions.Count; i++)
                {
                    string s = Resolutions[i].X.ToString() + "x" + Resolutions[i].Y.ToString();
                    spritebatch.DrawString(font, s, new Vector2(ItemBox.Center.X - font.MeasureString(s).X / 2, ItemBox.Y + 30 * i), Color.White);
                }
            }
        }

        void UpdateText()
        {
            text = Resolutions[SelectedResolutionIndex].X.ToString() + "x" + Resolutions[SelectedResolutionIndex].Y.ToString();
        }
    }
}
