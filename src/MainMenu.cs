/*
 * Runs the title screen and its menus as a state machine keyed on State. Load builds the textures,
 * buttons and dialogs and starts a background intro animation. After that, the game loop calls
 * Update and Draw each frame, and both switch on State so only the current screen's widgets take
 * input and render. Transitions fire when a button's Click flag is seen, and most also start a
 * short-lived thread that slides the background through DrawOffset or fades the title art, so
 * these threads and the frame loop share the same position and color fields. A yes/no Checkbox
 * dialog, open whenever its text is non-null, gates patching, save deletion and naming a new
 * character.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Threading;

namespace MeltaTix
{
    class MainMenu
    {
        #region Enums
        public enum MenuState
        {
            Start,
            Main,
            Patch,
            HighScore,
            GameMode,
            DeleteGameSlot,
            SelectGameSlot,
            NewGame,
            MultiPlayer,
            Option,
            Credits,
            Closing,
        }
        #endregion
        #region Objects
        /// <summary>
        /// Public and drawn with DrawOffset, so the sideways slides started on menu transitions
        /// move this layer only, while the overlays stay put.
        /// </summary>
        public Object BackRound;

        Object BackRoundOverlay;
        Object BackRoundOverlay2;
        Object PicVersion;
        Object Logo;
        #endregion 
        #region Variables
        /// <summary>
        /// Holds the name typed on the NewGame screen. It is cleared after a character is saved so
        /// the next new game starts empty.
        /// </summary>
        private TextBox TextBoxNewGame = new TextBox();
        PatchScreen patchScreen = new PatchScreen();
        /// <summary>
        /// Serves as the shared yes/no dialog for the patch prompt, slot deletion and name
        /// confirmation. A non-null text means the dialog is open, and the states that use it stop
        /// updating their other widgets while it is.
        /// </summary>
        CheckBox Checkbox = new CheckBox();

        /// <summary>
        /// Starts at Start, so the first frames show only the intro and the click-here prompt.
        /// </summary>
        public MenuState State = MenuState.Start;

        /// <summary>
        /// Changed by AddDrawOffset and SubDrawOffset from their own threads. Each call moves X by
        /// a total of 55, so pairs of forward and back transitions cancel out.
        /// </summary>
        public Vector2 DrawOffset = new Vector2(0, 0);

        string DeveloperInfo = "Copyright Peltevan Studios 2012";
        /// <summary>
        /// Heading text that each transition sets before changing State. The Patch, slot, NewGame,
        /// GameMode and HighScore screens draw it.
        /// </summary>
        public string MenuInformation = "";
        /// <summary>
        /// Loaded from Score.LoadScores only when the HighScore screen is entered. The HighScore
        /// branch of Draw reads it each frame.
        /// </summary>
        List<Score> HighScores;
        /// <summary>
        /// The three save-slot buttons. They are passed to DataHandler.CheckSavedGames whenever the
        /// slots must be refreshed, and their text is what the slot screens compare against the
        /// empty-slot label.
        /// </summary>
        public Button[] Data = new Button[3];
        SpriteFont font;

        /// <summary>
        /// Index into Data, 0 to 2, recorded when a slot is picked. It is later used to save the
        /// new hero or delete the chosen save.
        /// </summary>
        int SelectedSlot;
        /// <summary>
        /// Accumulated phase, in radians, of the logo's pulse on the Start screen.
        /// </summary>
        double Counter = 0;
        string CreditInfo;
        #endregion
        #region Buttons
        Button SinglePlayer;
        Button MultiPlayer;
        Button HighScore;
        Button Option;
        Button Credits;
        Button Exit;

        /// <summary>
        /// The intro prompt. Load sets its color fully transparent, and IntroMethod fades it in.
        /// </summary>
        Button ClickHere = new StartButton();
        Button Back;
        /// <summary>
        /// One button with two roles: on SelectGameSlot it reads "Delete Game" and switches to
        /// delete mode, and on DeleteGameSlot its text becomes "Load Game" and switches back.
        /// </summary>
        Button DeleteLoadGame = new Button();
        Button StartNewGame = new Button();
        Button StoryPlay;
        public Button ScorePlay;
        #endregion
        #region Other class'
        public OptionBox Options = new OptionBox();

        #endregion


        #region Methods
        public MainMenu() { }
        /// <summary>
        /// The game argument is not used. Both constructors leave all setup to Load.
        /// </summary>
        public MainMenu(MainGame game) { }


        /// <summary>
        /// Must run before Update or Draw, since those dereference every object and button created
        /// here.
        /// </summary>
        public void Load(ContentManager Content)
        {
            // Size scales the art by screen height against a 600-pixel base, so a 1080-pixel-tall
            // screen gives 1.8. This layer and Overlay2 start 800 pixels above their resting place
            // and Overlay starts 800 below, ready for IntroMethod to slide them in.
            this.BackRound = new Object() { Gfx = Content.Load<Texture2D>(@"Backrounds\TitleScreen"), Position = new Vector2(0, -800), Size = MainGame.ScreenSize.Y / 600 };
            this.BackRoundOverlay2 = new Object() { Gfx = Content.Load<Texture2D>(@"Backrounds\TitleScreenOverlay2"), Position = new Vector2(0, -800), Size = MainGame.ScreenSize.Y / 1080 };
            this.BackRoundOverlay = new Object() { Gfx = Content.Load<Texture2D>(@"Backrounds\TitleScreenOverlay"), Position = new Vector2(100, 800), Size = MainGame.ScreenSize.Y / 1080 };
            this.PicVersion = new Object() { Gfx = Content.Load<Texture2D>(@"Backrounds\Version"), Position = new Vector2(150, 50) - (MainGame.ScreenSize / 2) };
            // Created fully transparent so the logo stays hidden until IntroMethod sets it to
            // white after the slide finishes.
            this.Logo = new Object() { Gfx = Content.Load<Texture2D>(@"Backrounds\Logo"), Position = new Vector2(-100, -150), ObjectColor = new Color(0,0,0,0)};
            font = Content.Load<SpriteFont>("MenuFont");
            // The main menu is a column centred on the screen with 50-pixel steps. Buttons that
            // share a spot, such as HighScore and StoryPlay or DeleteLoadGame and StartNewGame,
            // belong to different states and are never drawn together.
            SinglePlayer = new Button() { text = "SinglePlayer", Position = MainGame.ScreenSize / 2 + new Vector2(0, 0) };
            // Drawn grey, and Update acts on no click from it.
            MultiPlayer = new Button() { text = "MultiPlayer", Position = MainGame.ScreenSize / 2 + new Vector2(0, 50), ObjectColor = Color.Gray };
            HighScore = new Button() { text = "Highscores", Position = MainGame.ScreenSize / 2 + new Vector2(0, 100) };
            Option = new Button() { text = "Options", Position = MainGame.ScreenSize / 2 + new Vector2(0, 150) };
            Credits = new Button() { text = "Credits", Position = MainGame.ScreenSize / 2 + new Vector2(0, 200) };
            Exit = new Button() { text = "Exit", Position = MainGame.ScreenSize / 2 + new Vector2(0, 250) };
            Back = new Button() { text = "Back", Position = MainGame.ScreenSize / 2 + new Vector2(-250, 250) };
            StoryPlay = new Button() { text = "Classic", Position = MainGame.ScreenSize / 2 + new Vector2(0, 100) };
            ScorePlay = new Button() { text = "Survival", Position = MainGame.ScreenSize / 2 + new Vector2(0, 150) };
            DeleteLoadGame = new Button() { text = "Delete Game", Position = MainGame.ScreenSize / 2 + new Vector2(250, 250) };
            StartNewGame = new Button() { text = "Start Game",  Position = MainGame.ScreenSize / 2 + new Vector2(250, 250) };
            ClickHere.LoadGraphics();
            ClickHere.ObjectColor = new Color(0, 0, 0, 0);
            Back.LoadGraphics();
            SinglePlayer.LoadGraphics();
            MultiPlayer.LoadGraphics();
            HighScore.LoadGraphics();
            Option.LoadGraphics();
            Credits.LoadGraphics();
            Exit.LoadGraphics();
            ScorePlay.LoadGraphics();
            StoryPlay.LoadGraphics();

            // The slot buttons get no text here. Their labels come from
            // DataHandler.CheckSavedGames when a slot screen is opened.
            Data[0] = new Button() { Position = MainGame.ScreenSize / 2 + new Vector2(0, 100) };
            Data[1] = new Button() { Position = MainGame.ScreenSize / 2 + new Vector2(0, 150) };
            Data[2] = new Button() { Position = MainGame.ScreenSize / 2 + new Vector2(0, 200) };
            Data[0].LoadGraphics();
            Data[1].LoadGraphics();
            Data[2].LoadGraphics();
            DeleteLoadGame.LoadGraphics();

            TextBoxNewGame.Load(Content);
            StartNewGame.LoadGraphics();
            Checkbox.LoadGraphics();
            Options.Load(Content);
            patchScreen.Load(Content);
            // Started last because the thread touches the background layers, Logo and ClickHere,
            // which must all exist by then. It runs alongside the game loop, which draws whatever
            // positions it has reached.
            new Thread(IntroMethod).Start();
            CreditInfo = @"
Game Design:        Jamie Larsson
Programmer:         Jamie Larsson
Graphic Designer:   Jamie Larsson
Sounds:             Jamie Larsson

Visit www.sensitstudios.example for more 
information about Peltevan Studios";
        }
        /// <summary>
        /// Each of the 100 steps moves the three layers 8 pixels, so they travel exactly the 800
        /// pixels Load offset them by, over roughly one second. After that the logo appears, and
        /// ClickHere gains 10 per channel for 25 steps, going from 0 to 250.
        /// </summary>
        public void IntroMethod()
        {
            for (int i = 0; i < 100; i++)
            {
                BackRoundOverlay.Position.Y -= 8;
                BackRoundOverlay2.Position.Y += 8;
                BackRound.Position.Y += 8;
                Thread.Sleep(10);
            }
            Logo.ObjectColor = Color.White;
            for (int i = 0; i < 25; i++)
            {
                ClickHere.ObjectColor.A += 10;
                ClickHere.ObjectColor.B += 10;
                ClickHere.ObjectColor.R += 10;
                ClickHere.ObjectColor.G += 10;
                Thread.Sleep(30);
            }
        }
        /// <summary>
        /// Runs once when the Start screen is left. It takes 10 off every channel 25 times, 250 in
        /// all, so the white logo ends at (5,5,5,5) and is nearly invisible. The byte channels wrap
        /// below zero, so the fade depends on each channel starting at 250 or more.
        /// </summary>
        private void MenuMethod()
        {
            for (int i = 0; i < 25; i++)
            {
                Logo.ObjectColor.G -= 10;
                Logo.ObjectColor.B -= 10;
                Logo.ObjectColor.R -= 10;
                Logo.ObjectColor.A -= 10;

                BackRoundOverlay.ObjectColor.G -= 10;
                BackRoundOverlay.ObjectColor.B -= 10;
                BackRoundOverlay.ObjectColor.R -= 10;
                BackRoundOverlay.ObjectColor.A -= 10;

                BackRoundOverlay2.ObjectColor.G -= 10;
                BackRoundOverlay2.ObjectColor.B -= 10;
                BackRoundOverlay2.ObjectColor.R -= 10;
                BackRoundOverlay2.ObjectColor.A -= 10;

                // The chained assignment subtracts 10 from B only, then copies that value into G,
                // R and A. After 25 passes all four channels equal B's starting value minus 250.
                PicVersion.ObjectColor.A = PicVersion.ObjectColor.R = PicVersion.ObjectColor.G = PicVersion.ObjectColor.B -= 10;

                Thread.Sleep(30);
            }
        }
        /// <summary>
        /// The step shrinks from 10 to 1, adding 10+9+…+1 = 55 pixels over about 200 ms, so the
        /// slide eases out. SubDrawOffset mirrors it exactly, which keeps forward and back moves
        /// balanced.
        /// </summary>
        private void AddDrawOffset()
        {
            int I = 10;
            for (int i = 0; i < 10; i++)
            {
                this.DrawOffset.X += I;
                Thread.Sleep(20);
                I--;
            }
        }
        private void SubDrawOffset()
        {
            int I = 10;
            for (int i = 0; i < 10; i++)
            {
                this.DrawOffset.X -= I;
                Thread.Sleep(20);
                I--;
            }
        }

        /// <summary>
        /// Runs every frame and advances the menu state machine. Only the current state's widgets
        /// are updated, so buttons on other screens cannot register clicks.
        /// </summary>
        public void Update(GameTime gameTime, PlayerInput Input)
        {
            // Updated before the switch so its Click flag is current for every state that checks
            // it.
            Back.Update(gameTime, Input);
            switch (State)
            {
                case MenuState.Start:
                    // Grows 0.004 per millisecond, 4 radians per second, so one pulse of the logo
                    // lasts about 1.57 seconds.
                    Counter += 0.004 * gameTime.ElapsedGameTime.TotalMilliseconds;
                    // cos/5 + 1 swings between 0.8 and 1.2 and is then scaled by screen height
                    // over 600. On a 720-pixel screen the logo size moves between 0.96 and 1.44.
                    Logo.Size = (((float)Math.Cos(Counter) / 5) + 1) * MainGame.ScreenSize.Y / 600;
                    this.ClickHere.Update(gameTime, Input);
                    if (this.ClickHere.Click)
                    {
                        // The title art starts fading and the background starts sliding at the
                        // same moment the menu buttons take over input.
                        new Thread(MenuMethod).Start();
                        this.State = MenuState.Main;
                        new Thread(AddDrawOffset).Start();
                    }
                    break;
                case MenuState.Main:
                    this.SinglePlayer.Update(gameTime, Input);
                    this.MultiPlayer.Update(gameTime, Input);
                    this.HighScore.Update(gameTime, Input);
                    this.Option.Update(gameTime, Input);
                    this.Credits.Update(gameTime, Input);
                    this.Exit.Update(gameTime, Input);
                    if (this.SinglePlayer.Click)
                    {
                        // Refreshes the slot labels before the player reaches the slot screen.
                        DataHandler.CheckSavedGames(Data);
                        this.MenuInformation = "Select Mode:";
                        this.State = MenuState.GameMode;
                        new Thread(AddDrawOffset).Start();
                    }
                    if (this.HighScore.Click)
                    {
                        this.HighScore.Click = false;
                        this.MenuInformation = "Classic mode Highscores:";
                        this.State = MenuState.HighScore;
                        // Reloaded on each visit so scores saved since the last visit appear.
                        HighScores = Score.LoadScores(new List<Score>());
                        new Thread(AddDrawOffset).Start();
                    }
                    if (this.Option.Click)
                    {
                        this.MenuInformation = "Options:";
                        this.State = MenuState.Option;
                        new Thread(AddDrawOffset).Start();
                    }
                    if (this.Credits.Click)
                    {
                        this.MenuInformation = "Credits:";
                        this.State = MenuState.Credits;
                        new Thread(AddDrawOffset).Start();
                    }
                    if (this.Exit.Click)
                    {
                        // Ends the whole process at once with exit code 1, without returning to
                        // the game loop.
                        Environment.Exit(1);
                    }
                    // The flag is cleared straight away so the prompt text is built only once, and
                    // the non-null Checkbox.text then keeps the dialog open.
                    if (patchScreen.FindPatch)
                    {
                        patchScreen.FindPatch = false;
                        // The message is wrapped to 400 pixels with the menu font before it is
                        // shown.
                        Checkbox.text = TextBox.parseText("A new Patch is avaible for Download! Do you want to download and install the new Patch?", font, 400);
                    }
                    if (Checkbox.text != null)
                    {
                        Checkbox.Update(gameTime, Input);
                        // Each answer clears its own Click flag and the dialog text, so the answer
                        // is handled once and the dialog closes.
                        if (this.Checkbox.Yes.Click)
                        {
                            this.Checkbox.Yes.Click = false;
                            this.Checkbox.text = null;
                            this.MenuInformation = "Downloading...";
                            this.State = MenuState.Patch;
                        }
                        if (this.Checkbox.No.Click)
                        {
                            this.Checkbox.No.Click = false;
                            this.Checkbox.text = null;
                        }
                    }
                    break;
                case MenuState.Patch:
                    // No input or back button is checked here, so this screen stays until
                    // something else changes State.
                    this.patchScreen.Update(gameTime);
                    break;
                case MenuState.SelectGameSlot:
                    this.DeleteLoadGame.Update(gameTime, Input);
                    for (int i = 0; i < Data.Length; i++)
                    {
                        Data[i].Update(gameTime, Input);
                        if (Data[i].Click)
                        {
                            // The match is exact, including the two trailing spaces, so it must
                            // agree character for character with the label given to empty slots.
                            // Only empty slots lead to character creation.
                            if (Data[i].text == "New Game  ")
                            {
                                SelectedSlot = i;
                                Data[i].Click = false;
                                this.MenuInformation = "Enter your name:";
                                this.State = MenuState.NewGame;
                                new Thread(AddDrawOffset).Start();
                            }
                        }
                    }
                    if (this.Back.Click)
                    {
                        this.State = MenuState.GameMode;
                        this.MenuInformation = "Select Mode:";
                        this.Back.Click = false;
                        new Thread(SubDrawOffset).Start();
                    }
                    // Switches to delete mode on the same screen without a slide, because both
                    // modes share the slot layout.
                    if (this.DeleteLoadGame.Click)
                    {
                        this.DeleteLoadGame.Click = false;
                        this.State = MenuState.DeleteGameSlot;
                        this.DeleteLoadGame.text = "Load Game";
                        this.MenuInformation = "Delete Game:";
                    }
                    break;
                case MenuState.DeleteGameSlot:
                    // While the confirmation is open, only the dialog is updated, so slot, Back
                    // and toggle clicks are ignored.
                    if (this.Checkbox.text == null)
                    {
                        this.DeleteLoadGame.Update(gameTime, Input);
                        for (int i = 0; i < Data.Length; i++)
                        {
                            Data[i].Update(gameTime, Input);
                            if (Data[i].Click)
                            {
                                // Empty slots cannot be deleted, so clicking one opens no dialog.
                                // SelectedSlot is recorded only for a slot that holds a save.
                                if(Data[i].text != "New Game  ")
                                {
                                    this.Checkbox.text = TextBox.parseText("Do you really want to delete this saved game? A deleted saved game cannot be recovered! Are you sure you want to Remove this file and all its content?", font, 400);
                                    SelectedSlot = i;
                                }
                            }
                        }
                        if (this.Back.Click)
                        {
                            this.State = MenuState.GameMode;
                            this.MenuInformation = "Select Mode:";
                            this.Back.Click = false;
                            new Thread(SubDrawOffset).Start();
                        }
                        if (this.DeleteLoadGame.Click)
                        {
                            this.DeleteLoadGame.Click = false;
                            this.State = MenuState.SelectGameSlot;
                            this.MenuInformation = "Load Game:";
                            this.DeleteLoadGame.text = "Delete Game";
                        }
                    }
                    else
                    {
                        this.Checkbox.Update(gameTime, Input);
                        if(this.Checkbox.Yes.Click)
                        {
                            this.Checkbox.text = null;
                            // Deletes the save and then refreshes the labels, so the emptied slot
                            // shows the empty-slot text at once.
                            DataHandler.DeleteHero(SelectedSlot);
                            DataHandler.CheckSavedGames(Data);
                        }
                        else if(this.Checkbox.No.Click)
                        {
                            this.Checkbox.text = null;
                            
                        }
                    }
                    break; 
                case MenuState.NewGame:
                    if (this.Checkbox.text == null)
                    {
                        this.TextBoxNewGame.Update(gameTime, Input);
                        this.StartNewGame.Update(gameTime, Input);
                        if (this.StartNewGame.Click)
                        {
                            this.StartNewGame.Click = false;
                            // The typed name is put into the question, so the player confirms the
                            // exact text that will be saved.
                            Checkbox.text = TextBox.parseText("Do you want to Name your character " + this.TextBoxNewGame.text + "?", font, 400);
                        }
                        if (this.Back.Click)
                        {
                            this.MenuInformation = "Load Game:";
                            this.State = MenuState.SelectGameSlot;
                            this.Back.Click = false;
                            new Thread(SubDrawOffset).Start();
                        }
                    }
                    else
                    {
                        this.Checkbox.Update(gameTime, Input);
                        if (this.Checkbox.Yes.Click)
                        {
                            // Saves on the calling thread before CheckSavedGames runs, so the
                            // refreshed slot list already includes the new hero when the slot
                            // screen returns.
                            Hero hero = new Adventurer();
                            hero.Name = this.TextBoxNewGame.text;
                            hero.StartNewCharacter();
                            DataHandler.SaveHeroSameThread(hero, SelectedSlot);
                            DataHandler.CheckSavedGames(Data);
                            this.MenuInformation = "Load Game:";
                            this.State = MenuState.SelectGameSlot;
                            this.TextBoxNewGame.text = "";
                            this.Checkbox.text = null;
                            new Thread(SubDrawOffset).Start();
                        }
                        if (this.Checkbox.No.Click)
                        {
                            this.Checkbox.text = null;
                        }
                    }
                    break;
                case MenuState.GameMode:
                    this.ScorePlay.Update(gameTime, Input);
                    this.StoryPlay.Update(gameTime, Input);
                    // Only Classic leads on from here. ScorePlay is updated, but this method does
                    // not act on its click.
                    if (this.StoryPlay.Click)
                    {
                        DataHandler.CheckSavedGames(Data);
                        this.MenuInformation = "Load Game:";
                        this.State = MenuState.SelectGameSlot;
                        new Thread(AddDrawOffset).Start();
                        this.StoryPlay.Click = false;
                    }
                    if (this.Back.Click)
                    {
                        this.State = MenuState.Main;
                        this.Back.Click = false;
                        new Thread(SubDrawOffset).Start();
                    }
                    break;
                case MenuState.MultiPlayer:
                    break;
                case MenuState.HighScore:
                    this.Back.Update(gameTime, Input);
                    if (this.Back.Click)
                    {
                        this.Back.Click = false;
                        this.State = MenuState.Main;
                        new Thread(SubDrawOffset).Start();
                    }
                    break;
                case MenuState.Option:
                    this.Options.Update(gameTime, Input);
                    this.Back.Update(gameTime, Input);
                    if (this.Back.Click)
                    {
                        this.MenuInformation = "Main Menu:";
                        this.State = MenuState.Main;
                        this.Back.Click = false;
                        // Options are saved only when this screen is left with Back.
                        DataHandler.SaveOptions(Options);
                        new Thread(SubDrawOffset).Start();
                    }
                    break; 
                case MenuState.Credits:
                    this.Back.Update(gameTime, Input);
                    if (this.Back.Click)
                    {
                        this.MenuInformation = "Main Menu:";
                        this.State = MenuState.Main;
                        this.Back.Click = false;
                        new Thread(SubDrawOffset).Start();
                    }
                    break; 
            }
        }
        public void Draw(SpriteBatch spriteBatch)
        {
            BackRound.Draw(spriteBatch, DrawOffset, 1);
            BackRoundOverlay.Draw(spriteBatch, Vector2.Zero, 1);
            BackRoundOverlay2.Draw(spriteBatch, Vector2.Zero, 1);
            PicVersion.Draw(spriteBatch, Vector2.Zero, 1);
            // The fixed offset places the logo relative to the position set in Load, without
            // regard to the menu slide.
            Logo.Draw(spriteBatch, (new Vector2(-100, -50)), 1);
            switch (State)
            {
                case MenuState.Start:
                    this.ClickHere.Draw(spriteBatch, this.font);
                    break;
                case MenuState.Main:
                    this.SinglePlayer.Draw(spriteBatch, this.font);
                    this.MultiPlayer.Draw(spriteBatch, this.font);
                    this.HighScore.Draw(spriteBatch, this.font);
                    this.Option.Draw(spriteBatch, this.font);
                    this.Credits.Draw(spriteBatch, this.font);
                    this.Exit.Draw(spriteBatch, this.font);
                    if (Checkbox.text != null)
                    {
                        Checkbox.Draw(spriteBatch);
                    }
                    break;
                case MenuState.Patch:
                    spriteBatch.DrawString(this.font, this.MenuInformation, MainGame.ScreenSize/2 - new Vector2(80,80), Color.White);
                    this.patchScreen.Draw(spriteBatch, this.font);
                    break;
                case MenuState.SelectGameSlot:
                    spriteBatch.DrawString(this.font, this.MenuInformation, MainGame.ScreenSize / 2 - new Vector2(80, 80), Color.White);
                    Data[0].Draw(spriteBatch, font);
                    Data[1].Draw(spriteBatch, font);
                    Data[2].Draw(spriteBatch, font);
                    this.DeleteLoadGame.Draw(spriteBatch, this.font);
                    this.Back.Draw(spriteBatch, this.font);
                    break;
                case MenuState.DeleteGameSlot:
                    spriteBatch.DrawString(this.font, this.MenuInformation, MainGame.ScreenSize / 2 - new Vector2(80, 80), Color.White);
                    Data[0].Draw(spriteBatch, font);
                    Data[1].Draw(spriteBatch, font);
                    Data[2].Draw(spriteBatch, font);
                    this.DeleteLoadGame.Draw(spriteBatch, this.font);
                    this.Back.Draw(spriteBatch, this.font);
                    if (this.Checkbox.text != null)
                    {
                        this.Checkbox.Draw(spriteBatch);
                    }
                    break;
                case MenuState.NewGame:
                    // Unlike the other headings, this one is drawn in black and 20 pixels below
                    // the centre line.
                    spriteBatch.DrawString(this.font, this.MenuInformation, MainGame.ScreenSize / 2 - new Vector2(100, -20), Color.Black);
                    this.TextBoxNewGame.Draw(spriteBatch, this.font);
                    this.StartNewGame.Draw(spriteBatch, this.font);
                    this.Back.Draw(spriteBatch, this.font);
                    if (this.Checkbox.text != null)
                    {
                        this.Checkbox.Draw(spriteBatch);
                    }
                    break;
                case MenuState.GameMode:
                    this.StoryPlay.Draw(spriteBatch, this.font);
                    this.ScorePlay.Draw(spriteBatch, this.font);
                    spriteBatch.DrawString(this.font, this.MenuInformation, MainGame.ScreenSize / 2 - new Vector2(80, 80), Color.White);
                    this.Back.Draw(spriteBatch, this.font);
                    break;
                case MenuState.MultiPlayer:
                    break;
                case MenuState.HighScore:
                    this.Back.Draw(spriteBatch, this.font);
                    // Centred by halving the leftover width: on a 1280-wide screen with 300-pixel
                    // text, x = (1280 - 300) / 2 = 490. A black copy drawn 2 pixels off, then a
                    // white copy, give a drop shadow.
                    spriteBatch.DrawString(this.font, this.MenuInformation, new Vector2((-font.MeasureString(this.MenuInformation).X + MainGame.ScreenSize.X) / 2 + 2, 200), Color.Black);
                    spriteBatch.DrawString(this.font, this.MenuInformation, new Vector2((-font.MeasureString(this.MenuInformation).X + MainGame.ScreenSize.X) / 2, 202), Color.White);
                    // Rows are 30 pixels apart from y = 300, so the third entry sits at y = 360.
                    // Names are left-aligned at 200 pixels left of centre, and values are
                    // right-aligned to end 200 pixels right of centre by subtracting their
                    // measured width.
                    for (int i = 0; i < HighScores.Count; i++)
                    {
                        spriteBatch.DrawString(font, HighScores[i].Name, new Vector2(MainGame.ScreenSize.X / 2 - 198, 302 + i * 30), Color.Black);
                        spriteBatch.DrawString(font, HighScores[i].Value.ToString(), new Vector2(MainGame.ScreenSize.X / 2 + 202 - font.MeasureString(HighScores[i].Value.ToString()).X, 302 + i * 30), Color.Black);
                        spriteBatch.DrawString(font, HighScores[i].Name, new Vector2(MainGame.ScreenSize.X / 2 - 200, 300 + i * 30), Color.White);
                        spriteBatch.DrawString(font, HighScores[i].Value.ToString(), new Vector2(MainGame.ScreenSize.X / 2 + 200 - font.MeasureString(HighScores[i].Value.ToString()).X, 300 + i * 30), Color.White);
                    }
                    break;
                case MenuState.Option:
                    this.Options.Draw(spriteBatch, this.font);
                    this.Back.Draw(spriteBatch, this.font);
                    break;
                case MenuState.Credits:
                    this.Back.Draw(spriteBatch, this.font);
                    // Subtracting half the measured size centres the multi-line block on the
                    // screen, and the black copy 2 pixels off serves as its shadow.
                    spriteBatch.DrawString(this.font, this.CreditInfo, new Vector2(MainGame.ScreenSize.X / 2 + 2, MainGame.ScreenSize.Y / 2 + 2) - this.font.MeasureString(this.CreditInfo) / 2, Color.Black);
                    spriteBatch.DrawString(this.font, this.CreditInfo, new Vector2(MainGame.ScreenSize.X / 2, MainGame.ScreenSize.Y / 2) - this.font.MeasureString(this.CreditInfo) / 2, Color.White);
                    break;
            }
            // Anchored to the bottom-right corner, 430 pixels in from the right edge and 30 up
            // from the bottom.
            spriteBatch.DrawString(this.font, this.DeveloperInfo, MainGame.ScreenSize - new Vector2(430, 30), Color.Black);

        }
        /// <summary>
        /// Calls Exit on ClickHere, SinglePlayer, MultiPlayer, Option and the Exit button, and on
        /// no other widget.
        /// </summary>
        public void Close()
        {
            ClickHere.Exit();
            SinglePlayer.Exit();
            MultiPlayer.Exit();
            Option.Exit();
            Exit.Exit();
        }
        #endregion
    }
}
