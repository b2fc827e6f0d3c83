/*
 * Builds, lays out and drives the player's HUD and inventory slots. The constructor creates every
 * slot and places the two 20-slot grids. LoadGraphics loads textures and positions the equipped
 * slots, health and energy bars, arrow icon and info bar, so it must run before Update or Draw.
 * Update greys out spells that cost more energy than the hero has while the hero is in a spell
 * state, and lights up slots while their key or mouse button is held. Draw shows either the spell
 * or the weapon pair, depending on that same state. Intro slides the bar and statusScreen's boxes
 * down on the calling thread, so statusScreen must be assigned first.
 */
using System.Threading;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MeltaTix
{
    class PlayerInfo
    {

        public StatusScreen statusScreen;

        public Vector2 InfoBarPosition;
        public Texture2D InfoBarTexture;

        public HealthBar Health = new HealthBar();
        public Bar Energy = new Bar();

        public WeaponSlot[] EquiptedWeapon = new WeaponSlot[2];
        public ArmorSlot[] EquiptedArmor = new ArmorSlot[3];

        public ItemSlot[] AllItems = new ItemSlot[20];
        public SpellSlot[] SpellArchive = new SpellSlot[20];

        public ItemSlot[] EquiptedItems = new ItemSlot[2];
        public SpellSlot[] EquiptedSpells = new SpellSlot[2];

        public ArrowIcon ArrowsIcon = new ArrowIcon();

        public PlayerInfo()
        {
            EquiptedWeapon[0] = new WeaponSlot();
            EquiptedWeapon[1] = new WeaponSlot();

            EquiptedItems[0] = new ItemSlot();
            EquiptedItems[1] = new ItemSlot();

            EquiptedSpells[0] = new SpellSlot();
            EquiptedSpells[1] = new SpellSlot();

            // There is one armor slot per type, in the order boots, armor, gloves.
            EquiptedArmor[0] = new ArmorSlot(Armor.ArmorTypes.Boots);
            EquiptedArmor[1] = new ArmorSlot(Armor.ArmorTypes.Armor);
            EquiptedArmor[2] = new ArmorSlot(Armor.ArmorTypes.Gloves);

            // Indices 0 to 9 form the upper row at y 315, in 69-pixel columns starting 310 left of
            // centre. The last column is therefore 311 right of centre. Item and spell slots with
            // the same index share a position.
            for (int i = 0; i < AllItems.Length / 2; i++)
            {
                AllItems[i] = new ItemSlot();
                AllItems[i].Position = new Vector2(MainGame.ScreenSize.X / 2 - 310 + i * 69, 315);
                SpellArchive[i] = new SpellSlot();
                SpellArchive[i].Position = new Vector2(MainGame.ScreenSize.X / 2 - 310 + i * 69, 315);
            }
            // Indices 10 to 19 form the lower row at y 385. Subtracting half the length reuses
            // columns 0 to 9.
            for (int i = AllItems.Length / 2; i < AllItems.Length; i++)
            {
                AllItems[i] = new ItemSlot();
                AllItems[i].Position = new Vector2(MainGame.ScreenSize.X / 2 - 310 + (i - AllItems.Length / 2) * 69, 385);
                SpellArchive[i] = new SpellSlot();
                SpellArchive[i].Position = new Vector2(MainGame.ScreenSize.X / 2 - 310 + (i - AllItems.Length / 2) * 69, 385);
            }




        }

        public void LoadGraphics()
        {
           
            EquiptedWeapon[0].LoadGraphics();
            EquiptedWeapon[1].LoadGraphics();

            EquiptedItems[0].LoadGraphics();
            EquiptedItems[1].LoadGraphics();

            EquiptedSpells[0].LoadGraphics();
            EquiptedSpells[1].LoadGraphics();

            EquiptedArmor[0].LoadGraphics();
            EquiptedArmor[1].LoadGraphics();
            EquiptedArmor[2].LoadGraphics();

            EquiptedWeapon[0].Position = new Vector2(MainGame.ScreenSize.X / 2 + 230, 30);
            EquiptedWeapon[1].Position = new Vector2(MainGame.ScreenSize.X / 2 + 310, 30);

            // The spell slots sit exactly on the weapon slots. Draw shows only one of the two
            // pairs at a time.
            EquiptedSpells[0].Position = new Vector2(MainGame.ScreenSize.X / 2 + 230, 30);
            EquiptedSpells[1].Position = new Vector2(MainGame.ScreenSize.X / 2 + 310, 30);

            EquiptedItems[0].Position = new Vector2(MainGame.ScreenSize.X / 2 + -30, 30);
            EquiptedItems[1].Position = new Vector2(MainGame.ScreenSize.X / 2 + 50, 30);

            EquiptedArmor[0].Position = new Vector2(MainGame.ScreenSize.X / 2 - 305, 230);
            EquiptedArmor[1].Position = new Vector2(MainGame.ScreenSize.X / 2 - 232, 230);
            EquiptedArmor[2].Position = new Vector2(MainGame.ScreenSize.X / 2 - 160, 230);

            Health.LoadGraphics();
            // These channels are set after LoadGraphics, so they override whatever that call
            // assigns to them.
            Health.ObjectColor.B = 50;
            Health.ObjectColor.R = 50;
            Health.Position = new Vector2(10,10);

            Energy.LoadGraphics();
            Energy.ObjectColor.G = 175;
            Energy.ObjectColor.R = 50;
            Energy.Position = new Vector2(10,35);


            ArrowsIcon.LoadGraphics();

            InfoBarTexture = Storage.Content.Load<Texture2D>("Backrounds\\InfoBar");
            // Y starts at -800, and Draw adds 800, so the bar appears at the top of the screen
            // until Intro moves it.
            InfoBarPosition = new Vector2((MainGame.ScreenSize.X / 2) - InfoBarTexture.Width / 2, -800);


            for (int i = 0; i < AllItems.Length; i++)
            {
                AllItems[i].LoadGraphics();
            }

            for (int i = 0; i < SpellArchive.Length; i++)
            {
                SpellArchive[i].LoadGraphics();
            }
        }

        public void Update(GameTime gameTime, PlayerInput Input, Hero ThisHero)
        {
            // This if has no braces, so it covers only the for loop. Outside the three spell
            // states, spell slot colors keep whatever was last set.
            if(ThisHero.CurrentState == Character.State.SpellCast || ThisHero.CurrentState == Character.State.SpellCharge || ThisHero.CurrentState == Character.State.SpellDamage)
            for (int j = 0; j < EquiptedSpells.Length; j++)
            {
                // An empty spell slot is never greyed. A spell costing more than the hero's
                // current EP is greyed.
                if (EquiptedSpells[j].spell != null && EquiptedSpells[j].spell.EnergyCost(ThisHero) > ThisHero.EP)
                    EquiptedSpells[j].ObjectColor = Color.Gray;
                else
                    EquiptedSpells[j].ObjectColor = Color.White;
            }

            ArrowsIcon.text = ThisHero.Arrows.ToString();

            // Q and E light up the first and second item slots only while the key is held.
            if (Input.CurrentKeyboardState.IsKeyDown(Keys.Q))
                EquiptedItems[0].Hover = true;
            else
            EquiptedItems[0].Hover = false;

            if (Input.CurrentKeyboardState.IsKeyDown(Keys.E))
               EquiptedItems[1].Hover = true;
            else
            EquiptedItems[1].Hover = false;

            // The left mouse button lights up the first weapon slot and the first spell slot
            // together. The right button does the same for the second pair.
            if (Input.CurrentMouseState.LeftButton == ButtonState.Pressed)
            {
                EquiptedWeapon[0].Hover = true;
                EquiptedSpells[0].Hover = true;
            }
            else
            {
                EquiptedWeapon[0].Hover = false;
                EquiptedSpells[0].Hover = false;
            }

            if (Input.CurrentMouseState.RightButton == ButtonState.Pressed)
            {
                EquiptedWeapon[1].Hover = true;
                EquiptedSpells[1].Hover = true;
            }
            else
            {
                EquiptedWeapon[1].Hover = false;
                EquiptedSpells[1].Hover = false;
            }
        }

        public void Draw(SpriteBatch spritebatch, SpriteFont font,Hero ThisHero)
        {
            spritebatch.Draw(InfoBarTexture, InfoBarPosition + new Vector2(0, 800), Color.White);

            // These are the same three states Update checks, so the spell icons drawn here are the
            // ones whose greying was refreshed.
            if (ThisHero.CurrentState == Character.State.SpellCast || ThisHero.CurrentState == Character.State.SpellCharge || ThisHero.CurrentState == Character.State.SpellDamage)
            {
                EquiptedSpells[0].Draw(spritebatch);
                EquiptedSpells[1].Draw(spritebatch);
            }
            else
            {
                EquiptedWeapon[0].Draw(spritebatch, font);
                EquiptedWeapon[1].Draw(spritebatch, font);
            }

            EquiptedItems[0].Draw(spritebatch, font);
            EquiptedItems[1].Draw(spritebatch, font);

            Health.Draw(spritebatch, font);
            Energy.Draw(spritebatch, font);

            ArrowsIcon.Draw(spritebatch, font);
        }

        public void Intro()
        {
            // The step size grows from 1 to 22 (253 pixels), then the second loop shrinks it from
            // 23 to 6 (261 pixels). That is 514 pixels in all over 40 steps of 13 ms, about half a
            // second, blocking the calling thread. Armor slots and the health and energy bars are
            // not moved.
            int AddedY = 1;

            
            for (int i = 0; i < 22; i++)
            {
                InfoBarPosition.Y += AddedY;
                EquiptedWeapon[0].Position.Y += AddedY;
                EquiptedWeapon[1].Position.Y += AddedY;

                // The status screen's tab boxes move by the same step, so they stay aligned with
                // the bar.
                statusScreen.Inventory.Box.Y += AddedY;
                statusScreen.EvolveCharacter.Box.Y += AddedY;
                statusScreen.SpellCharacter.Box.Y += AddedY;
                statusScreen.Status.Box.Y += AddedY;


                ArrowsIcon.Position.Y += AddedY;
                EquiptedItems[0].Position.Y += AddedY;
                EquiptedItems[1].Position.Y += AddedY;

                EquiptedSpells[0].Position.Y += AddedY;
                EquiptedSpells[1].Position.Y += AddedY;

                Thread.Sleep(13);
                AddedY +=1;

            }

            AddedY = 23;

            for (int i = 0; i < 18; i++)
            {
                InfoBarPosition.Y += AddedY;
                EquiptedWeapon[0].Position.Y += AddedY;
                EquiptedWeapon[1].Position.Y += AddedY;

                statusScreen.Inventory.Box.Y += AddedY;
                statusScreen.EvolveCharacter.Box.Y += AddedY;
                statusScreen.SpellCharacter.Box.Y += AddedY;
                statusScreen.Status.Box.Y += AddedY;


                ArrowsIcon.Position.Y += AddedY;
                EquiptedItems[0].Position.Y += AddedY;
                EquiptedItems[1].Position.Y += AddedY;

                EquiptedSpells[0].Position.Y += AddedY;
                EquiptedSpells[1].Position.Y += AddedY;


                Thread.Sleep(13);
                AddedY -= 1;

            }

            // The status screen switches to the inventory only after the slide has finished.
            statusScreen.State = StatusScreen.GameState.Inventory;

        }
    }
}
