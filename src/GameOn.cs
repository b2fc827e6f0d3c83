/*
 * Runs one play session. Load wires up content, the map and the hero, then starts a background
 * thread that keeps adding enemies, and after that the host calls Update and Draw every frame.
 * Update branches on State. In Game it advances zoom, score, map, hero, enemies, shots, items and
 * area effects, and Escape, Tab or talking to an ally switch it to Menu, StatusScreen or Dialog.
 * The other states only drive their own screen until input or an animation thread sets State back
 * to Game. The spawn thread shares AllEnemies with the frame loop, so each pass that adds or
 * removes enemies holds a lock on that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Timers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace MeltaTix
{
    /// <summary>
    /// PlayerHero1 is never created here, so it must be assigned before Load, which reads its
    /// graphics and map name straight away.
    /// </summary>
    class GameOn
    {
        /// <summary>
        /// A fresh GameMenu is made each time the pause menu opens, so button clicks and faded
        /// colours start over.
        /// </summary>
        public GameMenu Menu = new GameMenu();
        public enum GameMode { Story, Score, Multiplayer };
        /// <summary>
        /// Mode decides scoring, how enemies are built and which save slot autosave uses.
        /// </summary>
        public GameMode Mode = GameMode.Score;
        public enum GameState { Game, Dialog, Menu, StatusScreen };
        /// <summary>
        /// State picks the branch Update runs and the overlay Draw renders. It is also written by
        /// the FadeOut and Outro threads and read by the spawn thread.
        /// </summary>
        public GameState State = GameState.Game;

        /// <summary>
        /// Created when the hero talks to an ally, and used only while State is Dialog.
        /// </summary>
        public Dialog dialog;
        /// <summary>
        /// Slot for Story-mode autosaves; Score mode always saves to slot 10 instead.
        /// </summary>
        public int SaveSlot;
        /// <summary>
        /// A float so the small per-frame gains add up; Draw shows it rounded to nine digits.
        /// </summary>
        public float Score = 0;
        SpriteFont Scorefont;
        public ContentManager Content;
        /// <summary>
        /// Static and shared; both the constructor and Exit replace it with a new MapCollection.
        /// </summary>
        static public MapCollection map = new MapCollection();
        List<Enemy> AllEnemies = new List<Enemy>();
        List<Shot> AllShots = new List<Shot>();
        public List<AOE> AllAOE = new List<AOE>();
        public List<Item> AllItems = new List<Item>();
        /// <summary>
        /// This class never adds to this list; it only draws the entries and prunes the ones no
        /// longer alive.
        /// </summary>
        static public List<AnimatedObject> AllEffects = new List<AnimatedObject>();
        /// <summary>
        /// Runs SpawnEnemies; it is created and started in Load.
        /// </summary>
        Thread SpawnEnemy;
        /// <summary>
        /// Loop flag for SpawnEnemies; Exit clears it, so the thread stops after its current sleep.
        /// </summary>
        bool GameIsRunning = true;
        /// <summary>
        /// World-space view area plus a 30-pixel margin, recomputed every Game frame. It is used to
        /// cull the map and to drop enemies that leave the view. The initial 820x620 serves the
        /// first map check, which runs before the first recompute.
        /// </summary>
        Rectangle OffsetRect = new Rectangle(0, 0, 820, 620);
        /// <summary>
        /// World point the camera centres on; it trails the hero's draw offset instead of jumping
        /// to it.
        /// </summary>
        Vector2 DrawOffset;
        /// <summary>
        /// Target zoom set by the scroll wheel; Zoom eases towards it.
        /// </summary>
        float ZoomLeft = 1f;
        float Zoom = 1f;
        public Hero PlayerHero1;

        public GameOn()
        {
            // Resets the static map so a new session does not carry over the previous session's
            // maps.
            map = new MapCollection();
        }

        /// <summary>
        /// Loads all the images needed
        /// </summary>
        /// <param name="Content">A content loader that loads the images into Texture2D.
        /// Texture2D is an object representing a image.
        /// The content loader used expects the .jpg file to be compiled into a .xnb file
        /// which the application MainMenu then can view.</param>
        public void Load(ContentManager Content)
        {
            // Created first but started only at the end, after the map and DrawOffset are set,
            // because spawning reads both.
            SpawnEnemy = new Thread(new ThreadStart(SpawnEnemies));

            this.Content = Content;
            Menu.LoadGraphics(Content);
            PlayerHero1.LoadGraphics();
            PlayerHero1.Feet.LoadGraphics();
            Scorefont = Content.Load<SpriteFont>("ScoreFont");
            map.MapName = PlayerHero1.MapName;
            map.Load(Content, PlayerHero1.MapName);
            // Starts the camera on the hero so the first frame does not pan in from the origin.
            DrawOffset = PlayerHero1.Position;
            // Base zoom scales a 600-pixel-high layout to the real screen height: 900 pixels gives
            // 1.5, and 600 gives 1.
            Zoom = ZoomLeft = MainGame.ScreenSize.Y / 600;

            // From here on the spawn thread runs alongside Update and Draw.
            SpawnEnemy.Start();

            MediaPlayer.IsRepeating = true;
        }
        /// <summary>
        /// Update all the images and the ZombieCharactercharacter, base on the controler input on the keyboard and direction of the mouse.
        /// </summary>
        public void Update(GameTime gameTime, PlayerInput PlayerInput1)
        {
            // Only the Game branch advances the world, so map, enemies and shots are frozen while
            // a menu, status screen or dialog is up.
            switch (State)
            {
                case GameState.Game:
                    // Runs first, using last frame's view rectangle, so the rest of the frame
                    // works on the map the hero is now on.
                    map.CheckIfChangeMap(PlayerHero1, OffsetRect);

                    //Allow zooming in using Scrollwheel
                    if (PlayerInput1.CurrentMouseState.ScrollWheelValue != PlayerInput1.PreviousMouseState.ScrollWheelValue)
                    {
                        // The step is proportional to the current zoom, so each wheel notch is the
                        // same relative change. A delta of 120 adds 120/1500 = 8%.
                        ZoomLeft += (PlayerInput1.CurrentMouseState.ScrollWheelValue - PlayerInput1.PreviousMouseState.ScrollWheelValue) / 1500f * ZoomLeft;
                        // Clamps the target between 0.65 and 1.5 times the base zoom; on a
                        // 600-pixel screen that is 0.65 to 1.5.
                        if (ZoomLeft > 1.5f * MainGame.ScreenSize.Y / 600) { ZoomLeft = 1.5f * MainGame.ScreenSize.Y / 600; }
                        else if (ZoomLeft < 0.65f * MainGame.ScreenSize.Y / 600) { ZoomLeft = 0.65f * MainGame.ScreenSize.Y / 600; }
                    }

                    // Moves a tenth of the remaining gap per frame. From 1 towards 1.5 it goes
                    // 1.05, then 1.095, and so on.
                    if (Zoom > ZoomLeft) { Zoom -= (Zoom - ZoomLeft) / 10; }
                    else if (Zoom < ZoomLeft) { Zoom += (ZoomLeft - Zoom) / 10; }

                    //Switch for the different modes of the game
                    switch (Mode)
                    {
                        case GameMode.Story:
                            break;
                        case GameMode.Score:
                            // The hero's Score is a pending pool drained into the session score at
                            // elapsed-ms/1000 per frame. A pool of 1000 over a 16 ms frame moves
                            // 16 points.
                            float KillRecorded = PlayerHero1.Score * (float)gameTime.ElapsedGameTime.TotalMilliseconds * 0.001f;
                            // Survival adds one point per second, but only outdoors.
                            if (map.InsideMap == null) Score += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            Score += KillRecorded;
                            // Subtracting the banked amount makes the pool shrink geometrically,
                            // so no point is counted twice.
                            PlayerHero1.Score -= KillRecorded;
                            break;
                        case GameMode.Multiplayer:
                            break;
                    }


                    // View size in world units is the screen plus 30 pixels, divided by zoom. At
                    // 800x600 and zoom 2 that is 415 by 315.
                    OffsetRect.Width = (int)((MainGame.ScreenBounds.Width + 30) / Zoom); OffsetRect.Height = (int)((MainGame.ScreenBounds.Height + 30) / Zoom);
                    // Centres the rectangle on the camera point.
                    OffsetRect.X = (int)(DrawOffset.X - OffsetRect.Width / 2); OffsetRect.Y = (int)(DrawOffset.Y - OffsetRect.Height / 2);

                    map.Update(gameTime, DrawOffset, OffsetRect);
                   
                    // Outdoors the hero interacts with enemies and outdoor object tiles. Inside it
                    // gets an empty enemy list and the interior's tiles, so outdoor enemies cannot
                    // touch it there.
                    if (map.InsideMap == null) PlayerHero1.Update(gameTime, PlayerInput1, DrawOffset, Zoom, AllEnemies, map.AllScreenObjectTiles, map.AllAllies); //Update the character!!
                    else PlayerHero1.Update(gameTime, PlayerInput1, DrawOffset, Zoom, new List<Enemy>(), map.InsideMap.AllObjectTiles, map.AllAllies); //Update the character!!

                    // An attack is released only while the hero is in the Damage state; the shot
                    // and enemy lists are passed so the attack can act on them.
                    if (PlayerHero1.CurrentState == Character.State.Damage)
                    {
                        PlayerHero1.ReleasingAttack(AllShots, AllEnemies);
                    }

                    if (PlayerHero1.CurrentState == Character.State.SpellDamage)
                    {
                        PlayerHero1.ReleaseSpell(gameTime, AllShots, AllAOE, AllEnemies);
                    }

                    // Runs after the hero has acted, so shots released this frame are tested in
                    // the same frame.
                    EnemyUpdateAndCollitionCheck(gameTime, PlayerInput1);

                    // The camera moves after all updates, so next frame's view rectangle and this
                    // frame's Draw use the new position.
                    DrawOffset = Map.MoveCameraTowardsTagret(DrawOffset, PlayerHero1.DrawOffset, gameTime);

                    //Kollar om statusen ska öppnas eller ej
                    if (PlayerInput1.CurrentKeyboardState.IsKeyUp(Keys.Escape) && PlayerInput1.PreviousKeyboardState.IsKeyDown(Keys.Escape)) 
                    {
                        // The key-release edge (up now, down last frame) makes a held Escape fire
                        // only once.
                        State = GameState.Menu;
                        Menu = new GameMenu();
                        Menu.LoadGraphics(Content);


                        // A Thread object can only be started once, so a fresh unstarted one is
                        // prepared here. FadeOut or Outro starts it when play resumes.
                        PlayerHero1.PlayerUpdateThread = new Thread(new ThreadStart(PlayerHero1.PlayerUpdate));

                        //Autosave
                        switch (Mode)
                        {
                            case GameMode.Story:
                                DataHandler.SaveHero(PlayerHero1, SaveSlot);
                                break;
                            case GameMode.Score:
                                // Score mode stores the score text as the hero's name in fixed
                                // slot 10.
                                PlayerHero1.Name = Score.ToString();
                                DataHandler.SaveHero(PlayerHero1, 10);
                                break;
                            case GameMode.Multiplayer:
                                break;
                        } 
                    }
                    // Tab skips the pause menu and goes straight to the status screen, with the
                    // same autosave.
                    if (PlayerInput1.CurrentKeyboardState.IsKeyUp(Keys.Tab) && PlayerInput1.PreviousKeyboardState.IsKeyDown(Keys.Tab))
                    {
                        PlayerHero1.PlayerUpdateThread = new Thread(new ThreadStart(PlayerHero1.PlayerUpdate));

                        //Autosave
                        switch (Mode)
                        {
                            case GameMode.Story:
                                DataHandler.SaveHero(PlayerHero1, SaveSlot);
                                break;
                            case GameMode.Score:
                                PlayerHero1.Name = Score.ToString();
                                DataHandler.SaveHero(PlayerHero1, 10);
                                break;
                            case GameMode.Multiplayer:
                                break;
                        } 

                        State = GameState.StatusScreen;
                        // A new status screen is built each time it opens; Outro sets it back to
                        // null when it closes.
                        PlayerHero1.Info.statusScreen = new StatusScreen();
                        PlayerHero1.Info.statusScreen.Load(PlayerHero1);

                        // The intro animation runs on its own thread while Update keeps calling
                        // the status screen.
                        new Thread(new ThreadStart(PlayerHero1.Info.Intro)).Start();
                    }
                    break;
                case GameState.Menu:
                    Menu.Update(gameTime, PlayerInput1);

                    if ((PlayerInput1.CurrentKeyboardState.IsKeyUp(Keys.Escape) && PlayerInput1.PreviousKeyboardState.IsKeyDown(Keys.Escape)) || Menu.Resume.Click) //Cancels the mini menu.
                    {
                        // Clearing the click at once stops the next frame from starting a second
                        // fade.
                        Menu.Resume.Click = false;
                        // The fade thread sets State to Game when it finishes; until then this
                        // branch keeps running.
                        new Thread(new ThreadStart(FadeOut)).Start();
                    }
                    if (Menu.CharacterScreen.Click)
                    {
                        Menu.CharacterScreen.Click = false;
                        State = GameState.StatusScreen;
                        PlayerHero1.Info.statusScreen = new StatusScreen();
                        PlayerHero1.Info.statusScreen.Load(PlayerHero1);

                        new Thread(new ThreadStart(PlayerHero1.Info.Intro)).Start();
                    }
                    break;
                case GameState.StatusScreen:
                    // Mode is passed so the status screen can act on the current game mode.
                    PlayerHero1.Info.statusScreen.Update(gameTime, PlayerInput1, Mode);

                    // Escape and Tab are ignored during the intro or outro animation, so a slide
                    // cannot be cut off halfway.
                    if (PlayerInput1.CurrentKeyboardState.IsKeyUp(Keys.Escape) && PlayerInput1.PreviousKeyboardState.IsKeyDown(Keys.Escape) && PlayerHero1.Info.statusScreen.State != StatusScreen.GameState.Intro &&
                        PlayerHero1.Info.statusScreen.State != StatusScreen.GameState.Outro)
                    {
                        
                        //Autosave
                        switch (Mode)
                        {
                            case GameMode.Story:
                                DataHandler.SaveHero(PlayerHero1, SaveSlot);
                                break;
                            case GameMode.Score:
                                PlayerHero1.Name = Score.ToString();
                                DataHandler.SaveHero(PlayerHero1, 10);
                                break;
                            case GameMode.Multiplayer:
                                break;
                        } 

                        State = GameState.Menu;
                        Menu = new GameMenu();
                        Menu.LoadGraphics(Content);

                        // Moves the info bar and weapon icons up by the same 514 units that Outro
                        // slides them, and puts the arrow, item and spell icons at fixed heights.
                        PlayerHero1.Info.InfoBarPosition.Y -= 514;
                        PlayerHero1.Info.EquiptedWeapon[0].Position.Y -= 514;
                        PlayerHero1.Info.EquiptedWeapon[1].Position.Y -= 514;
                        PlayerHero1.Info.ArrowsIcon.Position.Y = 40;
                        PlayerHero1.Info.EquiptedItems[0].Position.Y = 30;
                        PlayerHero1.Info.EquiptedItems[1].Position.Y = 30;
                        PlayerHero1.Info.EquiptedSpells[0].Position.Y = 30;
                        PlayerHero1.Info.EquiptedSpells[1].Position.Y = 30;
                    }
                    if (PlayerInput1.CurrentKeyboardState.IsKeyUp(Keys.Tab) && PlayerInput1.PreviousKeyboardState.IsKeyDown(Keys.Tab) && PlayerHero1.Info.statusScreen.State != StatusScreen.GameState.Intro &&
                        PlayerHero1.Info.statusScreen.State != StatusScreen.GameState.Outro)
                    {
                        // Tab leaves through the Outro animation thread, which restores Game state
                        // itself.
                        new Thread(new ThreadStart(Outro)).Start();
                    }
                    break;
                case GameState.Dialog:
                    // The dialog returns the next state, so it decides when play resumes.
                    State = dialog.Update(gameTime, PlayerInput1, State);
                    break;
                default:
                    break;
            }  
        }
        /// <summary>
        /// Draws all images and the character.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, SpriteFont font)
        {
            // Drawn in painter's order: ground tiles first, then upper object tiles, items,
            // characters, area effects, shots, hero and effects, then lower object tiles last.
            for (int i = 0; i < map.AllScreenTiles.Count(); i++) map.AllScreenTiles[i].Draw(spriteBatch, DrawOffset, Zoom);

            // Object tiles with Layer above 0.5 are drawn before the characters, so those tiles
            // appear beneath them.
            for (int i = 0; i < map.AllScreenObjectTiles.Count(); i++) if (map.AllScreenObjectTiles[i].Layer > 0.5f) map.AllScreenObjectTiles[i].Draw(spriteBatch, DrawOffset, Zoom); //Draw all ObjectTiles on screen - If above pluyer

            //Rita ut Items
            for (int i = 0; i < AllItems.Count; i++) AllItems[i].Draw(spriteBatch, DrawOffset, Zoom);
            // Enemies are hidden indoors, but the list is kept for when the hero goes back out.
            if (map.InsideMap == null)
            {
                // Keeps the spawn thread from adding while this loop runs.
                lock (AllEnemies)
                {
                    for (int i = 0; i < AllEnemies.Count; i++)
                    {
                        // An exception from one enemy's Draw is swallowed so the rest of the frame
                        // still draws.
                        try
                        {
                            AllEnemies[i].Draw(spriteBatch, DrawOffset, Zoom); //Draw all enemies
                        }
                        catch
                        {
                        }
                    }
                }
            }
            for (int i = 0; i < map.AllAllies.Count; i++) map.AllAllies[i].Draw(spriteBatch, DrawOffset, Zoom); //Draw all vendors
            for (int i = 0; i < AllAOE.Count; i++) AllAOE[i].Draw(spriteBatch, DrawOffset, Zoom); //Draw all AOE's
            for (int i = 0; i < AllShots.Count(); i++) AllShots[i].Draw(spriteBatch, DrawOffset, Zoom); //Draw all shots if any
            PlayerHero1.Draw(spriteBatch, DrawOffset, Zoom); //Draw ZombieCharacter
            for (int i = 0; i < AllEffects.Count(); i++) AllEffects[i].Draw(spriteBatch, DrawOffset, Zoom);
            // Tiles at Layer 0.5 or below come last, so they cover the hero and enemies.
            for (int i = 0; i < map.AllScreenObjectTiles.Count(); i++) if (map.AllScreenObjectTiles[i].Layer <= 0.5f) map.AllScreenObjectTiles[i].Draw(spriteBatch, DrawOffset, Zoom); //Draw all ObjectTiles on screen - If below player

            PlayerHero1.DrawPlayerHelper(spriteBatch, font);

            //Switch för de olika spellägena
            switch (State)
            {
                case GameState.Game:
                    switch (Mode)
                    {
                        case GameMode.Story:
                            break;
                        case GameMode.Score:
                            // The nine-zero format rounds and pads: 1234.7 shows as 000001235.
                            string S = string.Format("Score: {0:000000000}", Score);
                            // Two black copies 2 pixels off either way under a white one give a
                            // shadow outline, placed 350 left and 60 up from the bottom-right
                            // corner.
                            spriteBatch.DrawString(Scorefont, S, new Vector2(-352, -62) + MainGame.ScreenSize, Color.Black);
                            spriteBatch.DrawString(Scorefont, S, new Vector2(-348, -58) + MainGame.ScreenSize, Color.Black);
                            spriteBatch.DrawString(Scorefont, S, new Vector2(-350, -60) + MainGame.ScreenSize, Color.White);
                            break;
                        case GameMode.Multiplayer:
                            break;
                    }
                    
                    break;
                case GameState.Menu:
                    Menu.Draw(spriteBatch);
                    break;
                case GameState.StatusScreen:
                    PlayerHero1.Info.statusScreen.Draw(spriteBatch, font);
                    break;
                case GameState.Dialog:
                    dialog.Draw(spriteBatch);
                    break;
                default:
                    break;
            }
        }
       
        /// <summary>
        /// Called once per Game frame from Update. It advances enemies, allies, shots, items, area
        /// effects and effects in that order, and resolves hits between them.
        /// </summary>
        private void EnemyUpdateAndCollitionCheck(GameTime gameTime, PlayerInput Input)
        {

            // Enemies are only simulated outdoors.
            if (map.InsideMap == null)
            {
                lock (AllEnemies)
                {
                    for (int i = 0; i < AllEnemies.Count(); i++)
                    {
                        AllEnemies[i].Update(gameTime, AllEnemies, AllShots, map.AllScreenObjectTiles, map.AllAllies);

                        // Kollar distans från spelare
                        if (AllEnemies[i].Target == null && Vector2.Distance(AllEnemies[i].Position, AllEnemies[i].SpawnPoint) < AllEnemies[i].Sight && Character.CheckDistanceAndAngle(AllEnemies[i], PlayerHero1.Position, AllEnemies[i].Sight, MathHelper.PiOver4))
                        {
                            // An enemy with no target takes the hero only while it is within Sight
                            // of its spawn point and passes the Sight and PiOver4 angle check.
                            // Hits below also set Target and move SpawnPoint.
                            AllEnemies[i].Target = PlayerHero1;
                        }
                    
                        //kollar fiende har rätt position
                        if (!OffsetRect.Intersects(AllEnemies[i].Rect))
                        {
                            // An enemy outside the view is dropped and its animation suspended.
                            // The break ends this pass, so at most one enemy leaves per frame and
                            // those after it wait until the next frame.
                            AllEnemies[i].SuspendAnimation();
                            AllEnemies.RemoveAt(i);
                            break;
                        }

                        // An opacity below 4 counts as dead. Die gets the hero, the item list and
                        // content so it can act on them before the enemy is removed.
                        if (AllEnemies[i].Opacity < 4) //kollar fiende har rätt opacitet
                        {
                            AllEnemies[i].Die(PlayerHero1, AllItems, Content);
                            AllEnemies.RemoveAt(i);
                            break;
                        }
                    }
                }
            }

            // Allies update every frame, indoors or out.
            for (int i = 0; i < map.AllAllies.Count(); i++)
            {
                map.AllAllies[i].Update(gameTime, AllEnemies, AllShots, map.AllScreenObjectTiles, map.AllAllies);

                // Talking needs an interactable ally within 100 units and a fresh Space press. The
                // Dialog state takes effect from the next Update, and the hero's animation is
                // paused.
                if (map.AllAllies[i].IsInteractAble && Vector2.Distance(map.AllAllies[i].Position, PlayerHero1.Position) < 100f && Input.CurrentKeyboardState.IsKeyDown(Keys.Space) && Input.PreviousKeyboardState.IsKeyUp(Keys.Space))
                {
                    State = GameState.Dialog;    
                    dialog = new Dialog(PlayerHero1, map.AllAllies[i], map.AllAllies[i].Text);
                    PlayerHero1.IsAnimated = false;
                }
            }

            for (int i = 0; i < AllShots.Count(); i++) //Update Shots
            {
                AllShots[i].Update(gameTime);

                if (!AllShots[i].IsAlive)
                {
                    // A dead shot drops its graphics, is ended and removed; i-- keeps the shot
                    // that moved into slot i from being skipped.
                    AllShots[i].Gfx = null;
                    AllShots[i].End();
                    AllShots.RemoveAt(i);
                    i--;
                }
                else
                {
                    for (int j = 0; j < map.AllScreenObjectTiles.Count(); j++)
                    {
                        // Tiles whose walk type is Water let shots pass; any other overlapping
                        // tile kills the shot and triggers Use with no target.
                        if (Vector2.Distance(AllShots[i].Position, map.AllScreenObjectTiles[j].Position) < AllShots[i].Radie + map.AllScreenObjectTiles[j].Radie && map.AllScreenObjectTiles[j].onWalk != ObjectTile.OnWalk.Water)
                        {
                            AllShots[i].IsAlive = false;
                            AllShots[i].Use(null, AllAOE, AllItems);
                        }
                    }
                    // A shot farther than 500 units from the camera (scaled by screen height,
                    // divided by zoom) is marked dead and removed next frame.
                    if (Vector2.Distance(AllShots[i].Position, DrawOffset) > 500f / Zoom * MainGame.ScreenSize.Y / 600) { AllShots[i].IsAlive = false; }
                    else
                    {
                        // Shots cannot hit the hero or enemies until they are more than 40 units
                        // from StartPos.
                        if (Vector2.Distance(AllShots[i].Position, AllShots[i].StartPos) > 40f && Vector2.Distance(AllShots[i].Position, PlayerHero1.Position) < AllShots[i].Radie + PlayerHero1.Radie)
                        {
                            AllShots[i].Use(PlayerHero1, AllAOE, AllItems);
                            AllShots[i].IsAlive = false;
                        }
                        if (map.InsideMap == null)
                        {
                            for (int j = 0; j < AllEnemies.Count(); j++)
                            {

                                // Skips enemies that are too close to the shot's start, out of
                                // reach or already dead.
                                if (Vector2.Distance(AllShots[i].Position, AllShots[i].StartPos) <= 40f || Vector2.Distance(AllShots[i].Position, AllEnemies[j].Position) >= AllShots[i].Radie + AllEnemies[j].Radie || AllEnemies[j].IsAlive == false) continue;

                                // A hit makes the enemy chase the hero and moves its spawn point
                                // to where it stands, so the sight check above measures from
                                // there.
                                AllEnemies[j].Target = PlayerHero1; //Ev med i Use Effekter
                                AllEnemies[j].SpawnPoint = AllEnemies[j].Position;

                                AllShots[i].Use(AllEnemies[j], AllAOE, AllItems); //Apply shot Effect
                                AllEnemies[j].UpdateHealthBar();
                                // The shot is marked dead but the loop keeps testing the remaining
                                // enemies, so one shot can hit several overlapping enemies in the
                                // same frame.
                                AllShots[i].IsAlive = false;
                            }
                        }
                    }
                }
            }

            for (int i = 0; i < AllItems.Count; i++) //Update, magnet och kollfunktion vid upplockning
            {
                AllItems[i].Update(gameTime);

                // Items farther than 550 units from the camera at base scale are dropped.
                if (Vector2.Distance(AllItems[i].Position, DrawOffset) > 550f * MainGame.ScreenSize.Y / 600) { AllItems.RemoveAt(i); } //Remove item if to far away.
                else
                {
                    if (Vector2.Distance(PlayerHero1.Position, AllItems[i].Position) < PlayerHero1.Radie)
                    {
                        // The hero hands back what remains of the item, or null once it is fully
                        // taken, in which case it is removed.
                        AllItems[i] = PlayerHero1.PickUpItem(AllItems[i]);
                        if (AllItems[i] == null)
                        {
                            AllItems.RemoveAt(i);
                        }
                    }

                }
            }

            for (int i = 0; i < AllAOE.Count; i++) //Update AOE Effect
            {
                AllAOE[i].Update(gameTime);
                // Area effects act only when they expire. Friendly ones outdoors hit every live
                // enemy in range; all others, including friendly ones indoors, test only the hero.
                if (!AllAOE[i].IsAlive)
                {
                    if (AllAOE[i].IsFriendly && map.InsideMap == null)
                    {
                        for (int j = 0; j < AllEnemies.Count(); j++)
                        {
                            if (Vector2.Distance(AllAOE[i].Position, AllEnemies[j].Position) < AllAOE[i].Radie + AllEnemies[j].Radie && AllEnemies[j].IsAlive == true)
                            {
                                AllEnemies[j].Target = PlayerHero1; //Ev med i Use Effekter
                                AllEnemies[j].SpawnPoint = AllEnemies[j].Position;

                                AllAOE[i].Use(AllEnemies[j]);//Apply AOE Effect
                                AllEnemies[j].UpdateHealthBar();
                            }
                        }
                    }
                    else
                    {
                        if (Vector2.Distance(AllAOE[i].Position, PlayerHero1.Position) < AllAOE[i].Radie + PlayerHero1.Radie)
                        {
                            AllAOE[i].Use(PlayerHero1);
                        }
                    }
                    // An expired effect is removed either way, with i-- so the next one is not
                    // skipped.
                    AllAOE.RemoveAt(i);
                    i--;
                }
            }

            // Prunes dead effects; drawing happens in Draw.
            for (int i = 0; i < AllEffects.Count(); i++)
            {
                if (AllEffects[i].IsAlive == false)
                {
                    AllEffects.RemoveAt(i);
                    i--;
                }
            }

        }

        /// <summary>
        /// Body of the background spawn thread; it loops until Exit clears GameIsRunning.
        /// </summary>
        private void SpawnEnemies()
        {
            Enemy EnemyTemp = new Enemy();
            while (GameIsRunning)
            {
                // Spawns only during play, outdoors, and when the first map has spawn entries;
                // otherwise it just sleeps.
                if (State == GameState.Game && map.AllMaps[0].AllEnemySpawns.Count != 0 && map.InsideMap == null)
                {
                    // A whole number from -3 to 2 used directly as radians, so spawns fall in six
                    // fixed directions.
                    int randAngle = new Random().Next(-3, 3);
                    switch (Mode)
                    {
                        case GameMode.Story:
                            EnemyTemp = Enemy.Spawn(map.AllMaps[0].AllEnemySpawns, map.AllMaps[0].TotalEnemySpawnRange);
                            Enemy.RespawnTime = map.AllMaps[0].RespawnTime;
                            // Puts the enemy 300 screen pixels from the camera, divided by zoom so
                            // the on-screen distance stays the same.
                            EnemyTemp.Position = new Vector2((float)Math.Cos(randAngle), (float)Math.Sin(randAngle)) * 300f / Zoom + DrawOffset;
                            EnemyTemp.LoadGraphics(); //Hämta datorvärden på fienden.

                            break;

                        case GameMode.Score:
                            // Score mode picks the enemy from the current score.
                            EnemyTemp = Enemy.Spawn((int)Score);
                            EnemyTemp.Position = new Vector2((float)Math.Cos(randAngle), (float)Math.Sin(randAngle)) * 300f / Zoom + DrawOffset;
                            EnemyTemp.LoadGraphics(); //Hämta datorvärden på fienden.
                            // HP is multiplied by 0.65 + Score/10000: a score of 3500 gives 1.0,
                            // and 13500 gives 2.0.
                            EnemyTemp.HPMax = EnemyTemp.HP *= 0.65f + (Score / 10000);
                            // Only the base damage is scaled by 0.65 and the score part is added
                            // flat. Damage 20 at score 5000 gives 20*0.65 + 0.5 = 13.5, truncated
                            // to 13.
                            EnemyTemp.Damage = (int)(EnemyTemp.Damage * 0.65f + Score / 10000);
                            EnemyTemp.MagicDamage = (int)(EnemyTemp.MagicDamage * 0.65f + Score / 10000);
                            break;

                        case GameMode.Multiplayer:
                            break;
                    }
                    
                    // Turns the new enemy to face the camera point.
                    EnemyTemp.Angle = (float)Math.Atan2(DrawOffset.Y - EnemyTemp.Position.Y, DrawOffset.X - EnemyTemp.Position.X);
                    lock (AllEnemies)
                    {
                        AllEnemies.Add(EnemyTemp);
                    }
                }
                // The wait grows with the enemy count: 4 enemies and a RespawnTime of 1000 sleep
                // 5000 ms.
                Thread.Sleep((AllEnemies.Count + 1) * Enemy.RespawnTime);
            }
        }

        /// <summary>
        /// Runs on its own thread, started from the Menu branch of Update.
        /// </summary>
        private void FadeOut()
        {
            byte Speed = 1;
            // 22 steps take 1, 2, ... 22 off each colour channel, 253 in total, 12 ms apart.
            for (int i = 0; i < 22; i++, Speed++)
            {
                //fade a gåend
                Menu.Resume.ObjectColor.A -= Speed;
                Menu.Resume.ObjectColor.B -= Speed;
                Menu.Resume.ObjectColor.R -= Speed;
                Menu.Resume.ObjectColor.G -= Speed;
                Menu.CharacterScreen.ObjectColor.A -= Speed;
                Menu.CharacterScreen.ObjectColor.B -= Speed;
                Menu.CharacterScreen.ObjectColor.R -= Speed;
                Menu.CharacterScreen.ObjectColor.G -= Speed;
                Menu.MainMenu.ObjectColor.A -= Speed;
                Menu.MainMenu.ObjectColor.B -= Speed;
                Menu.MainMenu.ObjectColor.R -= Speed;
                Menu.MainMenu.ObjectColor.G -= Speed;
                Menu.Exit.ObjectColor.A -= Speed;
                Menu.Exit.ObjectColor.B -= Speed;
                Menu.Exit.ObjectColor.G -= Speed;
                Menu.Exit.ObjectColor.R -= Speed;

                Thread.Sleep(12);
            }
            // Play resumes only after the fade has finished.
            State = GameState.Game;

            // The unstarted check keeps a second fade from starting the same thread twice.
            if (PlayerHero1.PlayerUpdateThread.ThreadState == System.Threading.ThreadState.Unstarted)
            {
                PlayerHero1.PlayerUpdateThread.Start();
            }
        }

        /// <summary>
        /// Runs on its own thread when Tab closes the status screen.
        /// </summary>
        public void Outro()
        {
            // Setting Outro first makes the StatusScreen branch ignore Escape and Tab during the
            // slide.
            PlayerHero1.Info.statusScreen.State = StatusScreen.GameState.Outro;
            int Speed = 1;
            // The speed rises from 1 to 22 (253 units) and then falls from 23 to 6 (261 units),
            // 514 in total, the same amount the Escape path moves the info bar in one step.
            for (int i = 0; i < 22; i++, Speed ++)
            {
                PlayerHero1.Info.InfoBarPosition.Y -= Speed;
                PlayerHero1.Info.EquiptedWeapon[0].Position.Y -= Speed;
                PlayerHero1.Info.EquiptedWeapon[1].Position.Y -= Speed;
                PlayerHero1.Info.statusScreen.Inventory.Box.Y -= Speed;
                PlayerHero1.Info.statusScreen.EvolveCharacter.Box.Y -= Speed;
                PlayerHero1.Info.statusScreen.SpellCharacter.Box.Y -= Speed;
                PlayerHero1.Info.statusScreen.Status.Box.Y -= Speed;
                PlayerHero1.Info.ArrowsIcon.Position.Y -= Speed;
                PlayerHero1.Info.EquiptedItems[0].Position.Y -= Speed;
                PlayerHero1.Info.EquiptedItems[1].Position.Y -= Speed;
                PlayerHero1.Info.EquiptedSpells[0].Position.Y -= Speed;
                PlayerHero1.Info.EquiptedSpells[1].Position.Y -= Speed;

                Thread.Sleep(14);
            }

            Speed = 23;
            for (int i = 0; i < 18; i++, Speed --)
            {
                PlayerHero1.Info.InfoBarPosition.Y -= Speed;
                PlayerHero1.Info.EquiptedWeapon[0].Position.Y -= Speed;
                PlayerHero1.Info.EquiptedWeapon[1].Position.Y -= Speed;
                PlayerHero1.Info.statusScreen.Inventory.Box.Y -= Speed;
                PlayerHero1.Info.statusScreen.EvolveCharacter.Box.Y -= Speed;
                PlayerHero1.Info.statusScreen.SpellCharacter.Box.Y -= Speed;
                PlayerHero1.Info.ArrowsIcon.Position.Y -= Speed;
                PlayerHero1.Info.statusScreen.Status.Box.Y -= Speed;
                PlayerHero1.Info.EquiptedItems[0].Position.Y -= Speed;
                PlayerHero1.Info.EquiptedItems[1].Position.Y -= Speed;
                PlayerHero1.Info.EquiptedSpells[0].Position.Y -= Speed;
                PlayerHero1.Info.EquiptedSpells[1].Position.Y -= Speed;

                Thread.Sleep(14);
            }
            // Switches state, moves the junk and drops the status screen together under a lock on
            // this instance.
            lock (this)
            {
                State = GameState.Game;
                for (int i = 0; i < PlayerHero1.Info.statusScreen.Inventory.JunkItems.Count; i++)
                {
                    // Junk items go into the world list, where they are drawn and can be picked up
                    // again.
                    AllItems.Add(PlayerHero1.Info.statusScreen.Inventory.JunkItems[i]);
                }
                PlayerHero1.Info.statusScreen = null;
            }
            // Starts the update thread prepared when the screen was opened.
            PlayerHero1.PlayerUpdateThread.Start();
            
        }

        public void Exit()
        {
            // Stops the spawn loop after its current sleep.
            GameIsRunning = false;
            for (int i = 0; i < AllEffects.Count; i++) AllEffects[i].SuspendAnimation();
            for (int i = 0; i < AllEnemies.Count; i++) AllEnemies[i].SuspendAnimation();
            PlayerHero1.SuspendAnimation();
            PlayerHero1.PlayerUpdateThread = null;
            PlayerHero1.Feet.SuspendAnimation();
            // Buffs and shots are ended so nothing keeps running after the session.
            for (int i = 0; i < PlayerHero1.AllBuffs.Count; i++) PlayerHero1.AllBuffs[i].End();
            for (int i = 0; i < AllShots.Count; i++) AllShots[i].End();
            for (int i = 0; i < map.AllMaps.Count; i++) for(int j = 0; j < map.AllMaps[i].AllAllies.Count; j++) map.AllMaps[i].AllAllies[j].SuspendAnimation();

            if (map.InsideMap != null)
                for (int i = 0; i < map.InsideMap.AllAllies.Count; i++) map.InsideMap.AllAllies[i].SuspendAnimation();

            // Replaces the static map so the old maps can be freed.
            map = new MapCollection(); //Restore memory
        }
    }
}
