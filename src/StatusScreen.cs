/*
 * Runs the hero's menu screen in one of two modes. In Status mode, Equipment, Spells and Evolve
 * tabs sit over the player's status, inventory, spell and evolve boxes; in Trade mode, the
 * player's inventory or spells sit beside a shop keeper's. Load(hero) builds the tab buttons and
 * player boxes, and Load(hero, trader) first switches to Trade and builds the trader boxes, then
 * calls it. Update and Draw branch on mode and then on State, and the checkBox field, while set,
 * holds a confirmation dialog. Releasing Escape or Tab writes the inventory back to the hero's
 * Info.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MeltaTix
{
    class StatusScreen
    {
        /// <summary>
        /// Intro and Outro only draw the two box backgrounds; nothing in this class moves State out
        /// of Intro or into Outro.
        /// </summary>
        public enum GameState
        {
            Intro,
            Inventory,
            Spells,
            Evolve,
            Outro
        }

        public enum Mode
        {
            Status,
            Trade
        }
        /// <summary>
        /// Starts at Intro even though Load marks Equipment as the selected tab.
        /// </summary>
        public GameState State = GameState.Intro;
        public Mode mode = Mode.Status;
        public InventoryBox Inventory = new InventoryBox();
        public StatusBox Status = new StatusBox();
        public EvolveBox EvolveCharacter = new EvolveBox();
        public SpellBox SpellCharacter = new SpellBox();
        MenuButton Equipment;
        MenuButton Spells;
        MenuButton Evolve;
        Hero PlayerHero;
        /// <summary>
        /// Created only by the trader overload of Load; Status mode never touches them.
        /// </summary>
        public TraderInventoryBox OtherInventory;
        public TraderSpellBox OtherSpells;
        /// <summary>
        /// Non-null while a confirmation dialog is open; an Evolve level-up creates it, and Yes or
        /// No sets it back to null.
        /// </summary>
        public CheckBox checkBox;
        Vector2 DrawOffset = new Vector2(0, -800);
        SpriteFont font;
        /// <summary>
        /// The three tab buttons sit 175 apart along the top, centred on the screen's middle. The
        /// font is loaded here because Update wraps dialog text with it and the evolve box receives
        /// it.
        /// </summary>
        public void Load(Hero hero)
        {
            Equipment = new MenuButton();
            Equipment.Position = new Vector2(MainGame.ScreenSize.X / 2 - 175, 35);
            Spells = new MenuButton();
            Spells.Position = new Vector2(MainGame.ScreenSize.X / 2, 35);
            Evolve = new MenuButton();
            Evolve.Position = new Vector2(MainGame.ScreenSize.X / 2 + 175, 35);
            Equipment.Selected = true;
            font = Storage.Content.Load<SpriteFont>("Font1");


            PlayerHero = hero;
            Equipment.LoadGraphics(Storage.Content, "ArchiveInventory");
            Spells.LoadGraphics(Storage.Content, "ArchiveSpells");
            Evolve.LoadGraphics(Storage.Content, "ArchiveEvolve");
            // The inventory box receives the hero's item, weapon, item and armor arrays;
            // CheckIfExit later writes the inventory and weapon arrays back to Info.
            Inventory.Load(Storage.Content, PlayerHero.Info.AllItems, PlayerHero.Info.EquiptedWeapon, PlayerHero.Info.EquiptedItems, PlayerHero.Info.EquiptedArmor);
            Status.Load(Storage.Content, PlayerHero);
            EvolveCharacter.Load(Storage.Content, PlayerHero, font);
            SpellCharacter.Load(PlayerHero.Info.SpellArchive, PlayerHero.Info.EquiptedSpells, hero);
        }

        public void Load(Hero hero, ShopKeeper trader)
        {
            // Mode is set before calling Load(hero), which leaves mode unchanged, so the screen
            // stays in Trade.
            mode = Mode.Trade;
            OtherInventory = new TraderInventoryBox();
            OtherInventory.LoadFromTrader(hero, trader.ItemSlots);
            OtherSpells = new TraderSpellBox();
            OtherSpells.Load(trader.SpellArchive, hero);
            Load(hero);
        }

        public void Update(GameTime gameTime, PlayerInput Input, GameOn.GameMode GameMode)
        {
            // A 1x1 rectangle at the mouse, used for hit tests against the boxes.
            Rectangle Pointer = new Rectangle(Input.CurrentMouseState.X, Input.CurrentMouseState.Y, 1, 1);
            switch (mode)
            {
                case Mode.Status:
                    {
                        switch (State)
                        {
                            // Tab buttons update inside each case, so in Intro or Outro no tab can
                            // be clicked.
                            case GameState.Inventory:
                                UpdateButtons(gameTime, Input, Pointer);
                                // Both inventory updates run before the drop check, so it sees
                                // HoldItem as it stands after this frame's input.
                                Inventory.Update(gameTime, Input);
                                Inventory.UpdateArmorInventory(gameTime, Input);
                                CheckIfDropItem(Input, Pointer);
                                break;
                            case GameState.Spells:
                                UpdateButtons(gameTime, Input, Pointer);
                                SpellCharacter.Update(gameTime, Input);
                                break;
                            case GameState.Evolve:
                                // With no dialog open, the tabs and evolve box update, and each
                                // clicked level-up button is consumed by clearing Click so one
                                // press is handled once.
                                if (checkBox==null)
                                {
                                    UpdateButtons(gameTime, Input, Pointer);
                                    EvolveCharacter.Update(gameTime, Input);
                                    for (int i = 0; i < EvolveCharacter.LevelUpButton.Length; i++)
                                    {
                                        if (EvolveCharacter.LevelUpButton[i].Click)
                                        {
                                            EvolveCharacter.LevelUpButton[i].Click = false;
                                            // A dialog opens only if the hero has at least the xp
                                            // cost; otherwise the click is dropped.
                                            if (PlayerHero.Experiance >= EvolveCharacter.xp)
                                            {
                                                checkBox = new CheckBox();
                                                // The dialog text is the button's name and
                                                // description, wrapped to 350 with the screen font.
                                                checkBox.text = TextBox.parseText("Are you sure you want to " + EvolveCharacter.LevelUpButton[i].Name+"?\n\n"+ EvolveCharacter.LevelUpButton[i].Description, font, 350);
                                                checkBox.LoadGraphics();
                                            }

                                        }
                                    }
                                }
                                else 
                                {
                                    // While the dialog is open, it is the only thing updated on
                                    // this tab.
                                    checkBox.Update(gameTime, Input);
                                    if (checkBox.Yes.Click == true)
                                    {
                                        checkBox = null;
                                        // The cost is taken from the old box's xp before that box
                                        // is replaced; GetStatus then applies the choice to the
                                        // hero.
                                        PlayerHero.Experiance -= EvolveCharacter.xp;
                                        EvolveCharacter.GetStatus(PlayerHero);
                                        // Both boxes are rebuilt so they show the new stats and
                                        // cost, and the new boxes are moved 514 down on Y.
                                        EvolveCharacter = new EvolveBox();
                                        EvolveCharacter.Load(Storage.Content, PlayerHero, font);
                                        Status = new StatusBox();
                                        Status.Load(Storage.Content, PlayerHero);
                                        Status.Box.Y += 514;
                                        EvolveCharacter.Box.Y += 514;
                                    }
                                    else if (checkBox.No.Click == true) checkBox = null;
                                }
                                break;
                        }
                        // These run in every State of Status mode, including Intro and Outro.
                        CheckIfExit(Input);
                        Status.Update(gameTime, Input);
                        break;
                    }
                case Mode.Trade:
                    {
                        switch (State)
                        {
                            case GameState.Inventory:
                                UpdateButtonsTrade(gameTime, Input, Pointer);
                                if (checkBox == null) 
                                {
                                    Inventory.Update(gameTime, Input);
                                    // Set on each frame while trading, but only while no dialog is
                                    // open.
                                    Inventory.descriptionBox.PriceAjuster = 0.5f;
                                }
                                // The trader's box keeps updating even while a dialog is open.
                                OtherInventory.Update(gameTime, Input, font, GameMode);
                                break;
                            case GameState.Spells:
                                UpdateButtonsTrade(gameTime, Input, Pointer);
                                if (checkBox == null)SpellCharacter.Update(gameTime, Input);
                                OtherSpells.Update(gameTime, Input);
                                break;
                        }
                        CheckIfExit(Input);
                        break;
                    }
            }
        }

        /// <summary>
        /// Text is drawn with the font passed in, not the field loaded in Load.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, SpriteFont font)    
        {
            switch(mode)
            {
                case Mode.Status:
                    {
                        switch (State)
                        {
                            case GameState.Intro:
                                spriteBatch.Draw(Status.GfxBackround, Status.Box, Color.White);
                                spriteBatch.Draw(Inventory.GfxBackround, Inventory.Box, Color.White);
                                break;
                            case GameState.Inventory:
                                Status.Draw(spriteBatch, font);
                                DrawButtons(spriteBatch);
                                // Each Status tab also draws the equipped armor slots.
                                for (int i = 0; i < Inventory.EquiptedArmor.Length; i++)
                                    Inventory.EquiptedArmor[i].Draw(spriteBatch, font);
                                
                                Inventory.Draw(spriteBatch, font, PlayerHero);
                                break;
                            case GameState.Spells:
                                Status.Draw(spriteBatch, font);
                                DrawButtons(spriteBatch);
                                SpellCharacter.Draw(spriteBatch, font);
                                for (int i = 0; i < Inventory.EquiptedArmor.Length; i++)
                                    Inventory.EquiptedArmor[i].Draw(spriteBatch, font);
                                break;
                            case GameState.Evolve:
                                Status.Draw(spriteBatch, font);
                                DrawButtons(spriteBatch);
                                EvolveCharacter.Draw(spriteBatch, font);
                                for (int i = 0; i < Inventory.EquiptedArmor.Length; i++)
                                    Inventory.EquiptedArmor[i].Draw(spriteBatch, font);
                                break;
                            case GameState.Outro:
                                spriteBatch.Draw(Status.GfxBackround, Status.Box, Color.White);
                                spriteBatch.Draw(Inventory.GfxBackround, Inventory.Box, Color.White);
                                break;
                        }
                        // The description box and dialog draw after everything else so they
                        // overlay the tab contents; the description shows only once it has a name.
                        if (State != GameState.Intro && State != GameState.Outro)
                        {
                            if (Status.descriptionBox.Name != null)
                            {
                                Status.descriptionBox.Draw(spriteBatch, font);
                            }
                            if (checkBox!=null)checkBox.Draw(spriteBatch);
                        }
                        break;
                    }
                case Mode.Trade:
                    {
                        switch (State)
                        {
                            case GameState.Intro:
                                spriteBatch.Draw(Status.GfxBackround, Status.Box, Color.White);
                                spriteBatch.Draw(Inventory.GfxBackround, Inventory.Box, Color.White);
                                break;
                            case GameState.Inventory:
                                DrawButtonsTrade(spriteBatch);
                                OtherInventory.Draw(spriteBatch,font);
                                Inventory.Draw(spriteBatch, font, PlayerHero);
                                break;
                            case GameState.Spells:
                                DrawButtonsTrade(spriteBatch);
                                OtherSpells.Draw(spriteBatch, font);
                                SpellCharacter.Draw(spriteBatch, font);
                                break;
                            case GameState.Outro:
                                spriteBatch.Draw(Status.GfxBackround, Status.Box, Color.White);
                                spriteBatch.Draw(Inventory.GfxBackround, Inventory.Box, Color.White);
                                break;
                        }
                        // Trade mode draws no status box or description, only a dialog if one is
                        // set.
                        if ((State != GameState.Intro && State != GameState.Outro)&&checkBox!=null) checkBox.Draw(spriteBatch);
                        break;
                    }
            }
        }

        /// <summary>
        /// A clicked tab sets State and makes itself the only selected button. If several report
        /// Click in one frame, the last one checked wins, so Evolve beats Spells, which beats
        /// Equipment.
        /// </summary>
        private void UpdateButtons(GameTime gameTime, PlayerInput Input,Rectangle Pointer)
        {
            Equipment.Update(gameTime, Input);
            Spells.Update(gameTime, Input);
            Evolve.Update(gameTime, Input);

            if (Equipment.Click)
            {
                State = GameState.Inventory;
                Equipment.Selected = true;
                Spells.Selected = false;
                Evolve.Selected = false;
            }
            if (Spells.Click)
            {
                State = GameState.Spells;
                Spells.Selected = true;
                Evolve.Selected = false;
                Equipment.Selected = false;
            }
            if (Evolve.Click)
            {
                State = GameState.Evolve;
                Evolve.Selected = true;
                Spells.Selected = false;
                Equipment.Selected = false;
            }
        }

        /// <summary>
        /// Trade mode has no Evolve tab: it is neither updated nor drawn here, but it is still
        /// deselected.
        /// </summary>
        private void UpdateButtonsTrade(GameTime gameTime, PlayerInput Input, Rectangle Pointer)
        {
            Equipment.Update(gameTime, Input);
            Spells.Update(gameTime, Input);
            
            if (Equipment.Click)
            {
                State = GameState.Inventory;
                Equipment.Selected = true;
                Spells.Selected = false;
                Evolve.Selected = false;
            }
            if (Spells.Click)
            {
                State = GameState.Spells;
                Spells.Selected = true;
                Evolve.Selected = false;
                Equipment.Selected = false;
            }
            
        }

        private void DrawButtons(SpriteBatch spriteBatch)
        {
            Equipment.Draw(spriteBatch);
            Spells.Draw(spriteBatch);
            Evolve.Draw(spriteBatch);
        }

        private void DrawButtonsTrade(SpriteBatch spriteBatch)
        {
            Equipment.Draw(spriteBatch);
            Spells.Draw(spriteBatch);
        }

        private void CheckIfDropItem(PlayerInput Input, Rectangle Pointer)  //Check if player want to drop item, is so, put item in JunkList
        {
            // A held item is dropped on the frame the left button is released, if the pointer is
            // outside both boxes and not over either weapon slot or either item slot.
            if (Inventory.HoldItem != null && Input.CurrentMouseState.LeftButton == ButtonState.Released && Input.PreviousMouseState.LeftButton == ButtonState.Pressed
                   && Inventory.Box.Intersects(Pointer) == false && Status.Box.Intersects(Pointer) == false
                   && Inventory.EquiptedWeapon[0].Hover == false && Inventory.EquiptedWeapon[1].Hover == false && Inventory.EquiptedItems[0].Hover == false && Inventory.EquiptedItems[1].Hover == false)
            {
                // The world position is the mouse offset from screen centre, divided by 10, plus
                // the hero's DrawOffset; on an 800x600 screen, a release at (500,300) adds (10,0).
                Inventory.HoldItem.Position = new Vector2((Input.CurrentMouseState.X - MainGame.ScreenSize.X / 2f) / 10, (Input.CurrentMouseState.Y - MainGame.ScreenSize.Y / 2f) / 10) + PlayerHero.DrawOffset;
                // The item is reduced to a single static icon frame at half size before it joins
                // JunkItems.
                Inventory.HoldItem.Gfx = Inventory.HoldItem.IconGfx;
                Inventory.HoldItem.IsAnimated = false;
                Inventory.HoldItem.Size = 0.5f;
                Inventory.HoldItem.Pic = 1;
                Inventory.JunkItems.Add(Inventory.HoldItem);
                Inventory.HoldItem = null;
                // The hero's active weapon is reset to the first weapon slot's weapon, playing its
                // walk animation.
                PlayerHero.WeaponEquipted = PlayerHero.Info.EquiptedWeapon[0].weapon;
                PlayerHero.WeaponEquipted.ChangeWeaponAnimation(PlayerHero.WeaponEquipted.Walk);

            }
        }

        /// <summary>
        /// Fires on the frame Escape or Tab is released, not pressed, and only syncs data. It
        /// writes the inventory and weapon arrays to Info and puts any held item into the first
        /// empty inventory slot.
        /// </summary>
        private void CheckIfExit(PlayerInput Input)
        {
            if ((Input.CurrentKeyboardState.IsKeyUp(Keys.Escape) && Input.PreviousKeyboardState.IsKeyDown(Keys.Escape)) ||
               (Input.CurrentKeyboardState.IsKeyUp(Keys.Tab) && Input.PreviousKeyboardState.IsKeyDown(Keys.Tab)))
            {
                PlayerHero.Info.AllItems = Inventory.InventoryItems;
                PlayerHero.Info.EquiptedWeapon = Inventory.EquiptedWeapon;
                if (Inventory.HoldItem != null)
                {
                    for (int i = 0; i < PlayerHero.Info.AllItems.Length; i++)
                    {
                        if (PlayerHero.Info.AllItems[i].item == null)
                        {
                            PlayerHero.Info.AllItems[i].item = Inventory.HoldItem;
                            Inventory.HoldItem = null;
                            break;
                        }
                    }
                    // With no empty slot, the held item is dropped at the hero's position and
                    // added to JunkItems instead.
                    if (Inventory.HoldItem != null)
                    {
                        Inventory.HoldItem.Position = PlayerHero.Position;
                        Inventory.HoldItem.Gfx = Inventory.HoldItem.IconGfx;
                        Inventory.HoldItem.IsAnimated = false;
                        Inventory.HoldItem.Size = 0.5f;
                        Inventory.HoldItem.Pic = 1;
                        Inventory.JunkItems.Add(Inventory.HoldItem);
                    }
                }               
            }
        }
    }
}
