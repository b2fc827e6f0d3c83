/*
 * Drives MainGame's menus and in-game screens without its Update. MenuPlay sets MainGame's private
 * fields and calls its private methods in the order Update would for the current state. It can
 * also start a Story game directly in a save slot, and afterwards it puts the shared MainGame back
 * on its title menu and removes the slot. The tests cover button and toggle clicks, the title
 * screens and the high score file, and options written and read back. They also cover naming,
 * saving and deleting slots, survival scoring with the entry after death, the escape menu,
 * spending experience and death in Story mode. Each test undoes its files and MainGame fields in a
 * finally.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MeltaTix;
using Xunit;

namespace ElvesOfLorien.Tests
{
    // MainGame's own steps (its Update reads the real mouse, so its parts are called as it calls them).
    internal static class MenuPlay
    {
        /// <summary>
        /// Instance members, public or not, so private fields and methods can be reached.
        /// </summary>
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        /// <summary>
        /// The field is looked up on the object's runtime type.
        /// </summary>
        public static void Set(object o, string name, object v) { o.GetType().GetField(name, Any).SetValue(o, v); }
        /// <summary>
        /// Invoke wraps an exception thrown inside the method in a TargetInvocationException.
        /// </summary>
        public static void Call(MainGame g, string name, params object[] a) { typeof(MainGame).GetMethod(name, Any).Invoke(g, a); }

        /// <summary>
        /// Polls every 10 ms for at most 3 s and asks done once more at the end. It is used for
        /// results that appear after a delay, such as save files and the game start.
        /// </summary>
        public static bool Until(Func<bool> done)
        {
            var sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < 3000) Thread.Sleep(10);
            return done();
        }

        public static bool Playing(MainGame g) { return Play.Field<MainGame.GameState>(g, "State") == MainGame.GameState.GameOn; }

        /// <summary>
        /// A fresh menu set straight to Main so its entry buttons work at once; the title the game
        /// returns to is in Start instead.
        /// </summary>
        public static MainMenu Menu(MainGame g)
        {
            var menu = new MainMenu(g);
            menu.Load(Storage.Content);
            menu.State = MainMenu.MenuState.Main;
            return menu;
        }

        // MainGame.Update, GameState.MainMenu
        public static void MenuFrame(MainGame g, PlayerInput input)
        {
            // The menu is updated first, then CheckIfLoadGame, which is how a chosen slot or mode
            // becomes a running game here.
            Play.Field<MainMenu>(g, "mainMenu").Update(Play.Time, input);
            Call(g, "CheckIfLoadGame", Play.Time);
        }

        // MainGame.Update, GameState.GameOn
        public static void GameFrame(MainGame g, PlayerInput input)
        {
            // CheckIfMainMenu runs before the game's update. While a confirmation box is up, only
            // the box is updated and CheckIfCheckBox reads its answer. Otherwise the game is
            // updated and CheckIfDead runs after it in the same frame.
            Call(g, "CheckIfMainMenu");
            CheckBox box = Play.Field<CheckBox>(g, "Checkbox");
            if (box == null) { Play.Field<GameOn>(g, "gameOn").Update(Play.Time, input); Call(g, "CheckIfDead"); }
            else { box.Update(Play.Time, input); Call(g, "CheckIfCheckBox"); }
        }

        /// <summary>
        /// The keys are held for one frame and released in the next, both with the mouse at (0, 0)
        /// and no buttons, so each call is a single press.
        /// </summary>
        public static void Key(PlayerInput input, Action update, params Keys[] keys)
        {
            Play.Step(input, 0, 0, false, false, keys); update();
            Play.Step(input, 0, 0); update();
        }

        /// <summary>
        /// Creates the slot folder and installs a loaded Story game for it as MainGame's current
        /// game, skipping the menu.
        /// </summary>
        public static GameOn Story(MainGame g, int slot)
        {
            Directory.CreateDirectory("Content/Saves/Character" + slot);
            Hero hero = new Adventurer();
            hero.StartNewCharacter();
            var on = new GameOn() { Mode = GameOn.GameMode.Story, SaveSlot = slot, PlayerHero1 = hero };
            on.Load(Storage.Content);
            Set(g, "gameOn", on);
            Set(g, "State", MainGame.GameState.GameOn);
            return on;
        }

        // Puts the game back on its title menu and removes a save slot (again if a save thread was writing).
        public static void Restore(MainGame g, MainMenu menu, int slot)
        {
            // The running game, if any, is exited before MainGame's fields are reset to the title
            // menu passed in.
            GameOn on = Play.Field<GameOn>(g, "gameOn");
            if (on != null) on.Exit();
            Set(g, "gameOn", null); Set(g, "Checkbox", null); Set(g, "mainMenu", menu);
            Set(g, "State", MainGame.GameState.MainMenu);
            string dir = "Content/Saves/Character" + slot;
            // Deletion is retried until it succeeds, the folder is gone, or 3 s pass; an
            // IOException counts as not yet.
            Until(() => { try { if (Directory.Exists(dir)) Directory.Delete(dir, true); return true; } catch (IOException) { return false; } });
        }

        public static void Draw(MainGame g, Action<SpriteBatch> draw)
        {
            using (var sb = new SpriteBatch(g.GraphicsDevice)) { sb.Begin(); draw(sb); sb.End(); }
        }
    }

    [Collection("Game")]
    public class MenuTests
    {
        readonly MainGame game;
        readonly PlayerInput input = new PlayerInput();
        public MenuTests(GameFixture fixture) { game = fixture.Game; }

        /// <summary>
        /// The position of the Button held in the named field of any object.
        /// </summary>
        static Vector2 At(object o, string button) { return Play.Field<Button>(o, button).Position; }

        [Fact]
        public void ButtonsClickOnceOnReleaseAndYesNoBoxesToggle()
        {
            var b = new Button() { Position = new Vector2(100, 100) };
            var yes = new YesNoBox() { Position = b.Position };
            b.LoadGraphics(); yes.LoadGraphics();
            Action update = () => { b.Update(Play.Time, input); yes.Update(Play.Time, input); };
            var clicks = new List<bool>();
            // Two frames pressed and two released at (100, 100): Click is true only on the release
            // frame.
            foreach (bool down in new[] { true, true, false, false }) { Play.Step(input, 100, 100, down); update(); clicks.Add(b.Click); }
            Assert.Equal(new[] { false, false, true, false }, clicks); // pressed, held, released, still released
            Assert.True(yes.value);
            Play.Step(input, 100, 100, true); update();
            // Pressed on the button but released away from it, so there is no click.
            Play.Step(input, 700, 500); update(); // released elsewhere
            Assert.False(b.Click);
            Assert.True(yes.value);
            // A full click on the box flips its value.
            Play.Click(input, yes.Position, update);
            Assert.False(yes.value);
        }

        [Fact]
        public void MainMenuEntriesOpenTheirScreensAndBackReturns()
        {
            // The scores file holds name and value lines in pairs; the second pair's value is not
            // a number.
            File.WriteAllLines("Content/Saves/Scores.txt", new[] { "Ann", "300", "Bob", "x", "Cid", "100" });
            MainMenu menu = MenuPlay.Menu(game);
            Action update = () => menu.Update(Play.Time, input);
            try
            {
                var screens = new[] { ("HighScore", MainMenu.MenuState.HighScore), ("Credits", MainMenu.MenuState.Credits), ("SinglePlayer", MainMenu.MenuState.GameMode) };
                // Each entry is opened and its screen drawn, and Back must return to Main before
                // the next entry.
                foreach (var (button, state) in screens)
                {
                    Play.Click(input, At(menu, button), update);
                    Assert.Equal(state, menu.State);
                    MenuPlay.Draw(game, menu.Draw);
                    Play.Click(input, At(menu, "Back"), update);
                    Assert.Equal(MainMenu.MenuState.Main, menu.State);
                }
                // the line pair that is no score is skipped
                var scores = Play.Field<List<Score>>(menu, "HighScores");
                Assert.Equal(new[] { "Ann", "Cid" }, scores.ConvertAll(s => s.Name));
                Assert.Equal(100, scores[1].Value);
            }
            finally { File.Delete("Content/Saves/Scores.txt"); }
        }

        [Fact]
        public void OptionsAreSavedOnBackAndReadAtTheNextStart()
        {
            // The volume is kept for the finally, and the options are loaded first so the box
            // starts from what the game would read.
            GraphicsDeviceManager graphics = game.getGraphics();
            float volume = Storage.SoundEffectVolume;
            MainMenu menu = MenuPlay.Menu(game);
            DataHandler.LoadOptions(menu.Options, graphics);
            OptionBox o = menu.Options;
            Action update = () => menu.Update(Play.Time, input);
            try
            {
                // FullScreen is clicked twice and ends written as False; VerticalFramerate and
                // ShowFps are clicked once each.
                Play.Click(input, At(menu, "Option"), update);
                Play.Click(input, At(o.FullScreen, "button"), update);
                Play.Click(input, At(o.FullScreen, "button"), update);
                Play.Click(input, At(o.VerticalFramerate, "button"), update);
                Play.Click(input, At(o.ShowFps, "button"), update);
                // drag the volume from 100 to the middle of the bar
                Vector2 tracker = At(o.SoundEffectVolume, "Tracker");
                // The tracker is pressed, moved while held to the bar's Position and released,
                // which sets Current to 50.
                Play.Step(input, (int)tracker.X, (int)tracker.Y, true); update();
                Play.Step(input, (int)o.SoundEffectVolume.Position.X, (int)tracker.Y, true); update();
                Play.Step(input, (int)o.SoundEffectVolume.Position.X, (int)tracker.Y); update();
                Assert.Equal(50, o.SoundEffectVolume.Current);
                // open the resolution list and pick its second line
                Play.Click(input, o.ScreenResolutionBox.Position, update);
                Rectangle line = Play.Field<List<Button>>(o.ScreenResolutionBox, "ResolutionButtons")[1].Box;
                Play.Click(input, new Vector2(line.Center.X, line.Center.Y), update);
                Vector2 res = o.ScreenResolutionBox.Resolutions[1];
                MenuPlay.Draw(game, menu.Draw);

                Play.Click(input, At(menu, "Back"), update);
                // Back writes the file: the chosen width and height, three switches, then the
                // volume. The only True switch, the fifth line, is ShowFps. The volume of 50 is
                // also applied as 0.5.
                Assert.Equal(new[] { res.X.ToString(), res.Y.ToString(), "False", "False", "True", "50" }, File.ReadAllLines("Content/Saves/Options.ini"));
                Assert.Equal(0.5f, Storage.SoundEffectVolume);

                // A new box loaded from the same file stands for the next start: the resolution
                // goes to the graphics manager, and the switches and volume come back.
                var next = new OptionBox();
                next.Load(Storage.Content);
                DataHandler.LoadOptions(next, graphics);
                Assert.Equal((int)res.X, graphics.PreferredBackBufferWidth);
                Assert.True(next.ShowFps.value);
                Assert.False(next.VerticalFramerate.value);
                Assert.Equal(50, next.SoundEffectVolume.Current);

                // applied as MainGame applies the saved options: the screen bounds follow the saved resolution
                next.UpdateOptions(graphics, game.GraphicsDevice, game.ShowFps);
                Assert.Equal((int)res.X, MainGame.ScreenBounds.Width);
            }
            finally
            {
                File.Delete("Content/Saves/Options.ini");
                // The fixture's 800 by 600 back buffer and screen bounds are put back for the
                // other tests.
                graphics.PreferredBackBufferWidth = 800; graphics.PreferredBackBufferHeight = 600;
                graphics.ApplyChanges();
                MainGame.ScreenBounds = game.GraphicsDevice.Viewport;
                Storage.SoundEffectVolume = volume;
            }
        }

        [Fact]
        public void ClassicNewGameIsNamedConfirmedSavedAndLoadsIntoTheGame()
        {
            MainMenu title = Play.Field<MainMenu>(game, "mainMenu");
            MainMenu menu = MenuPlay.Menu(game);
            MenuPlay.Set(game, "mainMenu", menu);
            Action update = () => MenuPlay.MenuFrame(game, input);
            CheckBox confirm = Play.Field<CheckBox>(menu, "Checkbox");
            try
            {
                Play.Click(input, At(menu, "SinglePlayer"), update);
                Play.Click(input, At(menu, "StoryPlay"), update);
                // An empty slot shows "New Game" with two trailing spaces.
                Assert.Equal("New Game  ", menu.Data[0].text);
                Play.Click(input, menu.Data[0].Position, update);
                // Shift+A, B, X, Backspace and 1 give "Ab1": Shift makes the capital, and
                // Backspace removes the x.
                MenuPlay.Key(input, update, Keys.LeftShift, Keys.A);
                MenuPlay.Key(input, update, Keys.B);
                MenuPlay.Key(input, update, Keys.X);
                MenuPlay.Key(input, update, Keys.Back);
                MenuPlay.Key(input, update, Keys.D1);
                Play.Click(input, At(menu, "StartNewGame"), update);
                // The confirmation asks about "Ab1?". No closes it without writing a save; Yes
                // saves slot 0 and shows the name in the slot list.
                Assert.Contains("Ab1?", confirm.text);
                Play.Click(input, confirm.No.Position, update);
                Assert.Null(confirm.text);
                Assert.False(File.Exists("Content/Saves/Character0/Hero.sav"));
                Play.Click(input, At(menu, "StartNewGame"), update);
                Play.Click(input, confirm.Yes.Position, update);
                Assert.Equal(MainMenu.MenuState.SelectGameSlot, menu.State);
                Assert.Equal("Ab1", menu.Data[0].text);
                MenuPlay.Draw(game, menu.Draw);

                // clicking the saved slot starts the game with that hero
                Play.Click(input, menu.Data[0].Position, update);
                // The start is polled, since Playing may turn true only after the click's frames.
                Assert.True(MenuPlay.Until(() => MenuPlay.Playing(game)));
                GameOn on = Play.Field<GameOn>(game, "gameOn");
                Assert.Equal("Ab1", on.PlayerHero1.Name);
                Assert.Equal(GameOn.GameMode.Story, on.Mode);
            }
            finally { MenuPlay.Restore(game, title, 0); }
        }

        [Fact]
        public void DeletingASlotAsksFirstAndEmptiesIt()
        {
            // Slot 1 gets a saved hero before the menu is made, so the slot list shows its name.
            Directory.CreateDirectory("Content/Saves/Character1");
            Hero hero = new Adventurer() { Name = "Old" };
            hero.StartNewCharacter();
            DataHandler.SaveHeroSameThread(hero, 1);
            MainMenu menu = MenuPlay.Menu(game);
            Action update = () => menu.Update(Play.Time, input);
            CheckBox confirm = Play.Field<CheckBox>(menu, "Checkbox");
            try
            {
                Play.Click(input, At(menu, "SinglePlayer"), update);
                Play.Click(input, At(menu, "StoryPlay"), update);
                Assert.Equal("Old", menu.Data[1].text);
                // Deleting asks first: No keeps Hero.sav, and Yes empties the folder so the slot
                // reads "New Game" again.
                Play.Click(input, At(menu, "DeleteLoadGame"), update);
                Assert.Equal(MainMenu.MenuState.DeleteGameSlot, menu.State);
                Play.Click(input, menu.Data[0].Position, update);
                Assert.Null(confirm.text); // an empty slot has nothing to delete
                Play.Click(input, menu.Data[1].Position, update);
                Assert.NotNull(confirm.text);
                MenuPlay.Draw(game, menu.Draw);
                Play.Click(input, confirm.No.Position, update);
                Assert.Null(confirm.text);
                Assert.True(File.Exists("Content/Saves/Character1/Hero.sav"));
                Play.Click(input, menu.Data[1].Position, update);
                Play.Click(input, confirm.Yes.Position, update);
                Assert.Equal("New Game  ", menu.Data[1].text);
                Assert.Empty(Directory.GetFiles("Content/Saves/Character1"));
            }
            finally { Directory.Delete("Content/Saves/Character1", true); }
        }

        [Fact]
        public void SurvivalResumesItsSaveAndAfterDeathTheTypedNameJoinsTheTopFive()
        {
            // Slot 10 holds a hero named "120", and five scores already fill the table, so a new
            // score must beat 100 to enter.
            DataHandler.CheckIfSaveExist(10);
            Hero saved = new Adventurer() { Name = "120" };
            saved.StartNewCharacter();
            DataHandler.SaveHeroSameThread(saved, 10);
            File.WriteAllLines("Content/Saves/Scores.txt", new[] { "a", "500", "b", "400", "c", "300", "d", "200", "e", "100" });
            MainMenu title = Play.Field<MainMenu>(game, "mainMenu");
            MainMenu menu = MenuPlay.Menu(game);
            MenuPlay.Set(game, "mainMenu", menu);
            try
            {
                Play.Click(input, At(menu, "SinglePlayer"), () => MenuPlay.MenuFrame(game, input));
                // ScorePlay resumes slot 10 in Score mode, with the score starting between 120 and
                // 121, the value given as the saved hero's Name.
                Play.Click(input, menu.ScorePlay.Position, () => MenuPlay.MenuFrame(game, input));
                Assert.True(MenuPlay.Until(() => MenuPlay.Playing(game)));
                GameOn on = Play.Field<GameOn>(game, "gameOn");
                Assert.Equal(GameOn.GameMode.Score, on.Mode);
                float score = on.Score;
                Assert.InRange(score, 120f, 121f);
                Action frame = () => MenuPlay.GameFrame(game, input);
                for (int i = 0; i < 50; i++) frame();
                // 50 frames at 0.016 s each add 0.8 to the score, checked to three decimals.
                Assert.Equal(score + 50 * 0.016f, on.Score, 3); // counts up with time, a point a second

                on.PlayerHero1.ObjectColor.G = 0; // the end of the death fade
                // CheckIfDead finds the death in this same frame: a HighScoreBox becomes
                // MainGame's checkbox and the slot's Hero.sav is gone.
                frame();
                var box = Assert.IsType<HighScoreBox>(Play.Field<CheckBox>(game, "Checkbox"));
                Assert.False(File.Exists("Content/Saves/Character10/Hero.sav"));
                // Shift+Z, E and D type the name. Enter submits it in a single frame and returns
                // to the title in Start.
                MenuPlay.Key(input, frame, Keys.LeftShift, Keys.Z);
                MenuPlay.Key(input, frame, Keys.E);
                MenuPlay.Key(input, frame, Keys.D);
                MenuPlay.Draw(game, box.Draw);
                Play.Step(input, 0, 0, false, false, Keys.Enter); frame();

                Assert.False(MenuPlay.Playing(game));
                Assert.Equal(MainMenu.MenuState.Start, Play.Field<MainMenu>(game, "mainMenu").State);
                string[] top = null;
                // The scores file is read until it holds ten lines with the typed name in the
                // ninth, and an IOException means it is still being written. A score of 120 places
                // it fifth and drops the 100.
                Assert.True(MenuPlay.Until(() => { try { top = File.ReadAllLines("Content/Saves/Scores.txt"); return top.Length == 10 && top[8] == "Zed"; } catch (IOException) { return false; } }));
                Assert.Equal(new[] { "a", "500", "b", "400", "c", "300", "d", "200", "Zed", "120" }, top);
            }
            finally
            {
                MenuPlay.Restore(game, title, 10);
                File.Delete("Content/Saves/Scores.txt");
            }
        }

        [Fact]
        public void EscapeMenuSavesResumesOpensTheCharacterAndConfirmsMainMenuAndExit()
        {
            MainMenu title = Play.Field<MainMenu>(game, "mainMenu");
            GameOn on = MenuPlay.Story(game, 2);
            Action frame = () => MenuPlay.GameFrame(game, input);
            try
            {
                // Escape opens the in-game menu. The slot 2 save is polled for, since the file may
                // appear later.
                MenuPlay.Key(input, frame, Keys.Escape);
                Assert.Equal(GameOn.GameState.Menu, on.State);
                Assert.True(MenuPlay.Until(() => File.Exists("Content/Saves/Character2/Hero.sav")));
                MenuPlay.Draw(game, sb => on.Draw(sb, Storage.Content.Load<SpriteFont>("Font1")));

                // Exit only asks here: its Ok ends the process
                Play.Click(input, on.Menu.Exit.Position, frame);
                CheckBox exit = Play.Field<CheckBox>(on.Menu, "checkbox");
                Assert.Contains("exit", exit.text);
                Play.Click(input, exit.No.Position, frame);
                Assert.Null(exit.text);

                // GameFrame calls CheckIfMainMenu before the game's update, so the click made in
                // Play.Click's last frame is acted on only in the extra frame that follows, which
                // puts up the quit box. No then removes the box from MainGame.
                Play.Click(input, on.Menu.MainMenu.Position, frame);
                Play.Step(input, 0, 0); frame();
                CheckBox quit = Play.Field<CheckBox>(game, "Checkbox");
                Assert.Contains("quit", quit.text);
                Play.Click(input, quit.No.Position, frame);
                Assert.Null(Play.Field<CheckBox>(game, "Checkbox"));

                // Resume is polled until the state is Game again; a second Escape then reopens the
                // menu for the character screen button.
                Play.Click(input, on.Menu.Resume.Position, frame);
                Assert.True(MenuPlay.Until(() => on.State == GameOn.GameState.Game));

                MenuPlay.Key(input, frame, Keys.Escape);
                Play.Click(input, on.Menu.CharacterScreen.Position, frame);
                Assert.Equal(GameOn.GameState.StatusScreen, on.State);
            }
            finally { MenuPlay.Restore(game, title, 2); }
        }

        [Fact]
        public void StatusScreenSlidesInAndEvolveSpendsExperienceOnlyWhenEnoughAndConfirmed()
        {
            MainMenu title = Play.Field<MainMenu>(game, "mainMenu");
            GameOn on = MenuPlay.Story(game, 2);
            Hero hero = on.PlayerHero1;
            // Updates go straight to the game rather than through GameFrame.
            Action update = () => on.Update(Play.Time, input);
            try
            {
                // Tab opens the status screen and saves slot 2. The screen reaches Inventory once
                // its slide-in ends, with the evolve box at y 60.
                MenuPlay.Key(input, update, Keys.Tab);
                StatusScreen screen = hero.Info.statusScreen;
                Assert.Equal(GameOn.GameState.StatusScreen, on.State);
                Assert.True(MenuPlay.Until(() => File.Exists("Content/Saves/Character2/Hero.sav")));
                Assert.True(MenuPlay.Until(() => screen.State == StatusScreen.GameState.Inventory));
                Assert.Equal(60, screen.EvolveCharacter.Box.Y);

                Play.Click(input, At(screen, "Spells"), update);
                Assert.Equal(StatusScreen.GameState.Spells, screen.State);
                Play.Click(input, At(screen, "Evolve"), update);
                Assert.Equal(StatusScreen.GameState.Evolve, screen.State);
                MenuPlay.Draw(game, sb => screen.Draw(sb, Storage.Content.Load<SpriteFont>("Font1")));

                Vector2 strength = screen.EvolveCharacter.LevelUpButton[0].Position; // costs 1 * 12 + 30
                // Strength costs 42, so 41 experience opens no box. With 220, No keeps it all. Yes
                // pays 42, leaving 178, raises Str to 2 and shows the next cost, 2 * 12 + 30 = 54,
                // while the box stays at y 60.
                hero.Experiance = 41;
                Play.Click(input, strength, update);
                Assert.Null(screen.checkBox);
                hero.Experiance = 220;
                Play.Click(input, strength, update);
                Play.Click(input, screen.checkBox.No.Position, update);
                Assert.Null(screen.checkBox);
                Assert.Equal(220, hero.Experiance);
                Play.Click(input, strength, update);
                Play.Click(input, screen.checkBox.Yes.Position, update);
                Assert.Equal(178, hero.Experiance);
                Assert.Equal(2, hero.Str);
                Assert.Equal("54", screen.EvolveCharacter.LevelUpButton[0].text);
                Assert.Equal(60, screen.EvolveCharacter.Box.Y);

                // Tab closes the screen; once the state is back in Game, hero.Info.statusScreen is
                // cleared.
                MenuPlay.Key(input, update, Keys.Tab);
                Assert.True(MenuPlay.Until(() => on.State == GameOn.GameState.Game));
                Assert.Null(hero.Info.statusScreen);
            }
            finally { MenuPlay.Restore(game, title, 2); }
        }

        [Fact]
        public void StoryDeathSavesHalfHealthAndOkReturnsToTheTitleWithTheSavedOptions()
        {
            MainMenu title = Play.Field<MainMenu>(game, "mainMenu");
            // ShowFps is saved as true and then turned off in memory, so a true ShowFps after
            // death can only come from reading the saved options.
            title.Options.ShowFps.value = true;
            DataHandler.SaveOptions(title.Options);
            title.Options.ShowFps.value = false;
            GameOn on = MenuPlay.Story(game, 2);
            Action frame = () => MenuPlay.GameFrame(game, input);
            try
            {
                // Health 0 and the end of the fade in one frame give the "You died!" box. The save
                // is polled until it loads with half of HPMax, and any exception counts as not
                // written yet.
                on.PlayerHero1.HP = 0;
                on.PlayerHero1.ObjectColor.G = 0; // the end of the death fade
                frame();
                CheckBox died = Play.Field<CheckBox>(game, "Checkbox");
                Assert.Contains("You died!", died.text);
                float half = on.PlayerHero1.HPMax / 2;
                Assert.True(MenuPlay.Until(() => { try { return DataHandler.LoadHero(2).HP == half; } catch (Exception) { return false; } }));

                // Yes returns to the title in Start, and the saved options are read back, turning
                // ShowFps on.
                Play.Click(input, died.Yes.Position, frame);
                Assert.False(MenuPlay.Playing(game));
                Assert.Equal(MainMenu.MenuState.Start, Play.Field<MainMenu>(game, "mainMenu").State);
                Assert.True(game.ShowFps);
            }
            finally
            {
                // The options file and ShowFps are reset along with the slot.
                MenuPlay.Restore(game, title, 2);
                File.Delete("Content/Saves/Options.ini");
                game.ShowFps = false;
            }
        }
    }
}
