/*
 * Runs the game loop as a two-state machine: in the menu it watches for a score-mode start or a
 * loaded save, builds a GameOn and hands off to a background thread that fades the menu and
 * switches state; in play it updates GameOn unless a confirmation box is open, which pauses play
 * until answered. Update, Draw and the fade thread all touch State, mainMenu and gameOn, so each
 * takes a lock on this game object, and GameOn is also locked while it updates or draws.
 * ScreenBounds is static and set in LoadContent, so code reading ScreenSize needs that to have
 * run.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.Threading;
using Microsoft.Xna.Framework.GamerServices;



namespace MeltaTix
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class MainGame : Game
    {
        public static bool IsTrialMode = Guide.IsTrialMode;

        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        GameOn gameOn;
        MainMenu mainMenu;

        /// <summary>
        /// Set from the graphics viewport in LoadContent and again on return to the menu; other
        /// classes read it through ScreenSize and ScreenRect.
        /// </summary>
        public static Viewport ScreenBounds;

        GameState State = GameState.MainMenu;
        PlayerInput PlayerInput1;

        public enum GameState
        {
            MainMenu,
            GameOn
        }

        private SpriteFont Font1;

        CheckBox Checkbox;

        int Fps = 0;
        string FpsString = "0";
        public bool ShowFps = false;


        public MainGame() {
            graphics = new GraphicsDeviceManager(this);
            DataHandler.LoadScreenResulution(graphics);
            mainMenu = new MainMenu(this);
            Content.RootDirectory = "Content";
            this.IsMouseVisible = true;
            // Shares this content manager through Storage, which other classes use to load
            // textures.
            Storage.Content = Content;
        }

        public GraphicsDeviceManager getGraphics() {
            return graphics;
        }

        public static Vector2 ScreenSize {
            get {
                return new Vector2(ScreenBounds.Width, ScreenBounds.Height);
            }
        }

        public static Rectangle ScreenRect {
            get {
                return new Rectangle(0, 0, ScreenBounds.Width, ScreenBounds.Height);
            }
        }


        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            PlayerInput1 = new PlayerInput();

            Font1 = Content.Load<SpriteFont>("Font1");
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // Captured before the game data and menu load so that anything sized from ScreenSize
            // sees the real viewport.
            ScreenBounds = GraphicsDevice.Viewport;

            Storage.LoadGameData();
           
        
            mainMenu.Load(Content);
            // Saved options are applied after the menu is loaded because they are written into
            // mainMenu.Options, which UpdateOptions then pushes to the graphics device; ShowFps is
            // read back from it afterwards.
            DataHandler.LoadOptions(mainMenu.Options, graphics);
            
            mainMenu.Options.UpdateOptions(graphics,GraphicsDevice,ShowFps);
            ShowFps = mainMenu.Options.ShowFps.value;


            PlayerInput1.LoadGraphics(Content);
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {          
            if (gameOn != null) {
                gameOn.Exit();
            }
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Frame rate from the last frame's length, e.g. 16.7 ms gives 60.
            Fps = (int)(1 / gameTime.ElapsedGameTime.TotalSeconds);
            FpsString = "Fps: " + Fps;
            PlayerInput1.Update(gameTime);

            lock (this) {
                switch (State) {
                    case GameState.MainMenu:
                        mainMenu.Update(gameTime, PlayerInput1);
                        CheckIfLoadGame(gameTime);
                        break;

                    case GameState.GameOn:

                        CheckIfMainMenu();

                        // While a confirmation box is open the game itself is not updated, so play
                        // is paused until the box is answered or closed with the gamepad Back
                        // button.
                        if (Checkbox == null) {
                            lock (gameOn) {
                                gameOn.Update(gameTime, PlayerInput1);
                            }
                            CheckIfDead();
                        }
                        else {
                            Checkbox.Update(gameTime, PlayerInput1);
                            CheckIfCheckBox();
                            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed) Checkbox = null;
                        }

                        break;
                }
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            this.GraphicsDevice.Clear(Color.Black);

            spriteBatch.Begin(SpriteSortMode.Immediate, null);

            lock (this) {
                switch (State) {
                    case GameState.MainMenu:
                        // During the menu fade a freshly loaded game already exists, so it is
                        // drawn behind the menu.
                        if (gameOn != null) {
                            gameOn.Draw(spriteBatch, Font1);
                        }
                        if (mainMenu != null) mainMenu.Draw(this.spriteBatch);

                        break;
                    case GameState.GameOn:
                        lock (gameOn) {
                            gameOn.Draw(this.spriteBatch, this.Font1);
                        }
                        if (Checkbox != null) Checkbox.Draw(this.spriteBatch);
                        break;
                }
            }
            if (ShowFps)
            {
                // The counter sits 2 pixels from the left edge and 30 above the bottom of the
                // viewport.
                spriteBatch.DrawString(Font1, FpsString, new Vector2(2, ScreenSize.Y - 30), Color.White);
            }                

            spriteBatch.End();

            base.Draw(gameTime);
        }

        protected void CheckIfLoadGame(GameTime gametime) {
            // Score mode keeps its run in save slot 10; a saved run is resumed with its score
            // stored in the hero's Name field, otherwise a new hero is started.
            if (mainMenu.ScorePlay.Click) {
                gameOn = new GameOn();
                gameOn.Mode = GameOn.GameMode.Score;
                  
                if(DataHandler.CheckIfSaveExist(10))
                {
                    gameOn.PlayerHero1 = DataHandler.LoadHero(10);
                    gameOn.Score = float.Parse(gameOn.PlayerHero1.Name);

                }
                else {
                    gameOn.PlayerHero1 = new Adventurer();
                    gameOn.PlayerHero1.StartNewCharacter();
                }

                gameOn.Load(Content);
                mainMenu.ScorePlay.Click = false;

                // One update before the hand-off gives the new game a valid first state for Draw,
                // which shows it behind the fading menu.
                gameOn.Update(gametime, PlayerInput1);
                new Thread(FromMenuToGame).Start();
            }
            else
            {
                for (int i = 0; i < mainMenu.Data.Length; i++) {

                    if (mainMenu.Data[i].Click)
                    {
                        // Only a slot not labelled as a new game, while the menu is in its load
                        // screen, starts a story game from that slot index; the loop stops at the
                        // first such click.
                        if (mainMenu.Data[i].text != "New Game  " && mainMenu.MenuInformation == "Load Game:")
                        {
                            gameOn = new GameOn();
                            gameOn.Mode = GameOn.GameMode.Story;

                            gameOn.PlayerHero1 = DataHandler.LoadHero(i);
                            gameOn.Load(Content);
                            gameOn.SaveSlot = i;
                            gameOn.Update(gametime, PlayerInput1);
                        
                            new Thread(FromMenuToGame).Start();
                            mainMenu.Data[i].Click = false;
                            break;
                        }
                        
                    }
                }
            }
        }

        /// <summary>
        /// Runs on its own thread: 25 steps, 30 ms apart, lower each background channel by 10, 250
        /// in all over about 750 ms, then under the lock the menu is closed and play begins.
        /// </summary>
        private void FromMenuToGame() {
            mainMenu.State = MainMenu.MenuState.Closing;
            for (int i = 0; i < 25; i++) {
                mainMenu.BackRound.ObjectColor.G -= 10;
                mainMenu.BackRound.ObjectColor.B -= 10;
                mainMenu.BackRound.ObjectColor.R -= 10;
                mainMenu.BackRound.ObjectColor.A -= 10;
                Thread.Sleep(30);
            }
            // The lock keeps Update and Draw from seeing mainMenu null while State still says
            // MainMenu.
            lock (this)
            {
                mainMenu.Close();
                mainMenu = null;
                State = GameState.GameOn;
            }
            
            
        }

        protected void CheckIfMainMenu() {
            if (gameOn.Menu.MainMenu.Click) {
                gameOn.Menu.MainMenu.Click = false;
                // Choosing the in-game main-menu button opens a yes/no box instead of leaving at
                // once; its answer is handled by CheckIfCheckBox.
                Checkbox = new CheckBox() { text = TextBox.parseText("Do you really want to quit? All data will be saved.", Font1, 380) };
                Checkbox.LoadGraphics();
            }
        }

        protected void CheckIfDead() {
            // Death is detected from the hero's green colour channel dropping below 2.
            if ( gameOn.PlayerHero1.ObjectColor.G < 2) {
                Checkbox = new CheckBox() { text = TextBox.parseText("You died!", Font1, 400) };
                // The hero is set to half its maximum HP before any save, so the story save stores
                // that value.
                gameOn.PlayerHero1.HP = gameOn.PlayerHero1.HPMax / 2;
                switch (gameOn.Mode) {
                    case GameOn.GameMode.Story:
                        DataHandler.SaveHero(gameOn.PlayerHero1, gameOn.SaveSlot);
                        Checkbox.LoadGraphics();
                        break;
                    case GameOn.GameMode.Score:
                        // Score mode clears slot 10 so the run cannot be resumed, and replaces the
                        // box with a name-entry high-score box for the current score.
                        HighScoreBox box = new HighScoreBox() { text = TextBox.parseText("Enter your name", Font1, 400)};
                        DataHandler.DeleteHero(10);
                        box.LoadGraphics(Content, (int)gameOn.Score);
                        Checkbox = box;
                        break;
                    case GameOn.GameMode.Multiplayer:
                        break;
                }
            }
        }

        protected void CheckIfCheckBox() {
            // Yes, or Back on the gamepad once the hero is no longer alive, tears down the game
            // and rebuilds the menu from scratch, reapplying the stored resolution, viewport and
            // options as at start-up.
            if (Checkbox.Yes.Click || (!gameOn.PlayerHero1.IsAlive && GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)) {
                gameOn.Exit();
                gameOn = null;
                mainMenu = new MainMenu(this);
                State = GameState.MainMenu;
                Checkbox = null;
                DataHandler.LoadScreenResulution(graphics);
                ScreenBounds = GraphicsDevice.Viewport;
                mainMenu.Load(Content);
                mainMenu.Options.UpdateOptions(graphics, GraphicsDevice, ShowFps);
                ShowFps = mainMenu.Options.ShowFps.value;
                mainMenu.State = MainMenu.MenuState.Start;
            }
            else if (Checkbox.No.Click) {
                // No just closes the box, so the next update resumes play.
                Checkbox = null;

            }
        }
        public static void BuyGame() {

        }

    }
}
