/*
 * Runs the character status panel: nine stat icons in a 3×3 grid that show hover text, plus a gold
 * icon and an experience icon. Load stores the hero, loads the textures and fills the labels once.
 * After that, Update refreshes the nine stat labels from the hero every frame and copies the
 * hovered stat's name and description into the description box. Icons show rounded totals, names
 * show base plus added values, and an icon turns lime while its added part is positive. Name,
 * Description and the first nine icons share index order, so a stat's index must match in all
 * three arrays.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MeltaTix;
using Math = System.Math;

namespace MeltaTix
{
    class StatusBox : StatusScreenBox
    {
        /// <summary>
        /// Hover titles for stats 0–8. Its length of 9 also sets how many icons Update processes.
        /// </summary>
        string[] Name = new string[9];
        string[] Description = new string[9];
        /// <summary>
        /// Entries 0–8 are the stat grid, 9 is gold and 10 is experience. Only the first nine have
        /// hover text.
        /// </summary>
        IconButton[] InformationIcon = new IconButton[11];
        /// <summary>
        /// The hero whose values are read again on every UpdateStatus call.
        /// </summary>
        private Hero PlayerHero;
        /// <summary>
        /// Update clears its Name and Description every frame, so both stay null when no stat icon
        /// is hovered.
        /// </summary>
        public DescriptionBox descriptionBox = new DescriptionBox();

        /// <summary>
        /// Must run before Update or Draw, because both index every icon and UpdateStatus reads
        /// PlayerHero.
        /// </summary>
        public void Load(ContentManager Content, Hero PlayerHero)
        {
            this.PlayerHero = PlayerHero;
            this.descriptionBox.Load(Content);
            GfxBackround = Content.Load<Texture2D>("Backrounds\\MenuStatusScreen");
            // This is the same rectangle the base Load builds: centred horizontally and starting
            // 454 pixels above the top edge. It is set here because this overload does not call
            // the base Load.
            Box = new Rectangle(MainGame.ScreenBounds.Width / 2 - GfxBackround.Width / 2, -454, GfxBackround.Width, GfxBackround.Height);


            /* Melee Damage */
            InformationIcon[0] = new IconButton { Gfx = Content.Load<Texture2D>("Icons\\IconSword"), text = Math.Round(PlayerHero.getTotalMeleeDamage(), 0, System.MidpointRounding.ToEven).ToString() };
            // With a base of 10 and an added 2.5, the name reads "Melee Damage: 10 + 2.5". The
            // icon rounds the total with ToEven, so a total of 12.5 shows as 12 and 13.5 shows as
            // 14.
            Name[0] = "Melee Damage: " + PlayerHero.MeleeDamage + " + " + PlayerHero.getAddedMeleeDamage();
            Description[0] = "How much damage you deal with close combat weapons (Knives, Swords, Axes).";
            // Load only sets lime. Otherwise the colour is left as the icon was created until
            // UpdateStatus sets White.
            if (PlayerHero.getAddedMeleeDamage() > 0)
                InformationIcon[0].TextColor = Color.Lime;

            /* Ranged Damage */
            InformationIcon[1] = new IconButton { Gfx = Content.Load<Texture2D>("Icons\\IconBow"), text = Math.Round(PlayerHero.getTotalRangedDamage(), 0, System.MidpointRounding.ToEven).ToString() };
            Name[1] = "Ranged Damage: " + PlayerHero.RangedDamage + " + " + PlayerHero.getAddedRangedDamage();
            Description[1] = "How much damage you deal with ranged weapons (Bow, Boomerang).";
            if (PlayerHero.getAddedRangedDamage() > 0)
                InformationIcon[1].TextColor = Color.Lime;

            /* Magic Damage */
            InformationIcon[2] = new IconButton { Gfx = Content.Load<Texture2D>("Icons\\IconDamageMagic"), text = Math.Round(PlayerHero.getTotalMagicDamage(), 0, System.MidpointRounding.ToEven).ToString() };
            Name[2] = "Magic Damage: " + PlayerHero.MagicDamage + " + " + PlayerHero.getAddedMagicDamage();
            Description[2] = "Increase the effect of spells and added magical effects on your weapon.";
            if (PlayerHero.getAddedMagicDamage() > 0)
                InformationIcon[2].TextColor = Color.Lime;

            /* Armor */
            InformationIcon[3] = new IconButton { Gfx = Content.Load<Texture2D>("Icons\\IconDefence"), text = Math.Round(PlayerHero.getTotalArmor(), 0, System.MidpointRounding.ToEven).ToString() };
            Name[3] = "Defence: " + PlayerHero.Armor + " + " + PlayerHero.getAddedArmor();
            Description[3] = "Make your character less vulnerable to any physical Damage";
            if (PlayerHero.getAddedArmor() > 0)
                InformationIcon[3].TextColor = Color.Lime;

            /* Energy Regeneration */
            InformationIcon[4] = new IconButton { Gfx = Content.Load<Texture2D>("Icons\\IconEnergyReg"), text = Math.Round(PlayerHero.EPReg * 60, 0, System.MidpointRounding.ToEven).ToString() };
            Name[4] = "Energy Regeneration: " + PlayerHero.EPReg * 60;
            Description[4] = "How fast the Energy will regenerate per second";

            /* Magic Armor */
            InformationIcon[5] = new IconButton { Gfx = Content.Load<Texture2D>("Icons\\IconMagicDefence"), text = Math.Round(PlayerHero.getTotalMagicArmor(), 0, System.MidpointRounding.ToEven).ToString() };
            Name[5] = "Magic Defence: " + PlayerHero.MagicArmor + " + " + PlayerHero.getAddedMagicArmor();
            Description[5] = "Make your character less vulnerable to any magical Damage.";
            if (PlayerHero.getAddedMagicArmor() > 0)
                InformationIcon[5].TextColor = Color.Lime;

            /* Movement Speed */
            InformationIcon[6] = new IconButton { Gfx = Content.Load<Texture2D>("Icons\\IconMovementSpeed"), text = Math.Round(PlayerHero.getTotalMovementSpeed() * 60, 0, System.MidpointRounding.ToEven).ToString() };
            // Both the base and the added speed are multiplied by 60, and the icon shows the
            // rounded total × 60.
            Name[6] = "Movement Speed: " + PlayerHero.MovementSpeed * 60 + " + " + PlayerHero.getAddedMovementSpeed() * 60;
            Description[6] = "How fast your character moves";
            if (PlayerHero.getAddedMovementSpeed() > 0)
                InformationIcon[6].TextColor = Color.Lime;

            /* Stamina */
            InformationIcon[7] = new IconButton { Gfx = Content.Load<Texture2D>("Icons\\IconStamina"), text = Math.Round(PlayerHero.getTotalStamina(), 0, System.MidpointRounding.ToEven).ToString() };
            Name[7] = "Stamina: " + PlayerHero.Stamina + " + " + PlayerHero.getAddedStamina();
            Description[7] = "How much Energy a physical attack will require.";
            if (PlayerHero.getAddedStamina() > 0)
                InformationIcon[7].TextColor = Color.Lime;

            /* Magic Control */
            InformationIcon[8] = new IconButton { Gfx = Content.Load<Texture2D>("Icons\\IconMagicControl"), text = Math.Round(PlayerHero.getTotalMagicControl(), 0, System.MidpointRounding.ToEven).ToString() };
            Name[8] = "Magic Control: " + PlayerHero.MagicControl + " + " + PlayerHero.getAddedMagicControl();
            Description[8] = "How much Energy a magical or elemental attack will require.";
            if (PlayerHero.getAddedMagicControl() > 0)
                InformationIcon[8].TextColor = Color.Lime;

            /* Gold */
            InformationIcon[9] = new IconButton { Gfx = Content.Load<Texture2D>("Icons\\IconGold"), text = PlayerHero.Gold.ToString() };
            InformationIcon[9].Position = new Vector2(MainGame.ScreenSize.X / 2 + 230, 80);

            /* Experiance */
            InformationIcon[10] = new IconButton { Gfx = Content.Load<Texture2D>("Icons\\IconExperiance"), text = PlayerHero.Experiance.ToString() };
            InformationIcon[10].Position = new Vector2(MainGame.ScreenSize.X / 2 + 120, 80);

            // Places icons 0–8 row by row. Index i*3+e sits at x = centre − 80 + 70e and y = 130 +
            // 50i. For example, index 5 (i=1, e=2) lands at centre + 60, y 180. Only these nine
            // get Radie 20.
            for (int i = 0; i < 3; i++)
                for (int e = 0; e < 3; e++)
                {
                    InformationIcon[i * 3 + e].Position = new Vector2(MainGame.ScreenSize.X / 2 + -80 + e * 70, 130 + i * 50);
                    InformationIcon[i * 3 + e].Radie = 20;
                }
        }

        /// <summary>
        /// The description is cleared first so that it stays empty when nothing is hovered. If
        /// several icons report Hover, the highest index wins because each later match overwrites
        /// the earlier one.
        /// </summary>
        public override void Update(GameTime gameTime, PlayerInput Input)
        {
            descriptionBox.Name = null;
            descriptionBox.Description = null;

            // Labels are refreshed before the icons update, so the hover text copied below matches
            // the hero's current values.
            UpdateStatus();

            // Runs Name.Length (9) times, so the gold and experience icons at 9 and 10 are never
            // updated here and never give hover text.
            for (int i = 0; i < Name.Length; i++)
            {
                InformationIcon[i].Update(gameTime, Input);
                if (InformationIcon[i].Hover)
                {
                    descriptionBox.Name = Name[i];
                    descriptionBox.Description = Description[i];
                }
            }
        }

        /// <summary>
        /// Repeats the stat part of Load, but also resets the colour to White when the added part
        /// is zero or negative, so the lime clears once a bonus goes away. A change to a stat's
        /// label format has to be made both here and in Load.
        /// </summary>
        private void UpdateStatus()
        {
            InformationIcon[0].text = Math.Round(PlayerHero.getTotalMeleeDamage(), 0, System.MidpointRounding.ToEven).ToString();
            Name[0] = "Melee Damage: " + PlayerHero.MeleeDamage + " + " + PlayerHero.getAddedMeleeDamage();
            if (PlayerHero.getAddedMeleeDamage() > 0)
                InformationIcon[0].TextColor = Color.Lime;
            else
                InformationIcon[0].TextColor = Color.White;

            InformationIcon[1].text = Math.Round(PlayerHero.getTotalRangedDamage(), 0, System.MidpointRounding.ToEven).ToString();
            Name[1] = "Ranged Damage: " + PlayerHero.RangedDamage + " + " + PlayerHero.getAddedRangedDamage();
            if (PlayerHero.getAddedRangedDamage() > 0)
                InformationIcon[1].TextColor = Color.Lime;
            else
                InformationIcon[1].TextColor = Color.White;

            InformationIcon[2].text = Math.Round(PlayerHero.getTotalMagicDamage(), 0, System.MidpointRounding.ToEven).ToString();
            Name[2] = "Magic Damage: " + PlayerHero.MagicDamage + " + " + PlayerHero.getAddedMagicDamage();
            if (PlayerHero.getAddedMagicDamage() > 0)
                InformationIcon[2].TextColor = Color.Lime;
            else
                InformationIcon[2].TextColor = Color.White;

            InformationIcon[3].text = Math.Round(PlayerHero.getTotalArmor(), 0, System.MidpointRounding.ToEven).ToString();
            Name[3] = "Defence: " + PlayerHero.Armor + " + " + PlayerHero.getAddedArmor();
            if (PlayerHero.getAddedArmor() > 0)
                InformationIcon[3].TextColor = Color.Lime;
            else
                InformationIcon[3].TextColor = Color.White;

            // Energy regeneration has no added part, so its colour is never set here.
            InformationIcon[4].text = Math.Round(PlayerHero.EPReg * 60, 0, System.MidpointRounding.ToEven).ToString();
            Name[4] = "Energy Regeneration: " + PlayerHero.EPReg * 60;

            InformationIcon[5].text = Math.Round(PlayerHero.getTotalMagicArmor(), 0, System.MidpointRounding.ToEven).ToString();
            Name[5] = "Magic Defence: " + PlayerHero.MagicArmor + " + " + PlayerHero.getAddedMagicArmor();
            // Magic Defence is the only description rewritten here, and with the same text Load
            // gives it.
            Description[5] = "Make your character less vulnerable to any magical Damage.";
            if (PlayerHero.getAddedMagicArmor() > 0)
                InformationIcon[5].TextColor = Color.Lime;
            else
                InformationIcon[5].TextColor = Color.White;

            InformationIcon[6].text = Math.Round(PlayerHero.getTotalMovementSpeed() * 60, 0, System.MidpointRounding.ToEven).ToString();
            Name[6] = "Movement Speed: " + PlayerHero.MovementSpeed * 60 + " + " + (PlayerHero.getAddedMovementSpeed() * 60);
            if (PlayerHero.getAddedMovementSpeed() > 0)
                InformationIcon[6].TextColor = Color.Lime;
            else
                InformationIcon[6].TextColor = Color.White;

            InformationIcon[7].text = Math.Round(PlayerHero.getTotalStamina(), 0, System.MidpointRounding.ToEven).ToString();
            Name[7] = "Stamina: " + PlayerHero.Stamina + " + " + PlayerHero.getAddedStamina();
            if (PlayerHero.getAddedStamina() > 0)
                InformationIcon[7].TextColor = Color.Lime;
            else
                InformationIcon[7].TextColor = Color.White;

            InformationIcon[8].text = Math.Round(PlayerHero.getTotalMagicControl(), 0, System.MidpointRounding.ToEven).ToString();
            Name[8] = "Magic Control: " + PlayerHero.MagicControl + " + " + PlayerHero.getAddedMagicControl();
            if (PlayerHero.getAddedMagicControl() > 0)
                InformationIcon[8].TextColor = Color.Lime;
            else
                InformationIcon[8].TextColor = Color.White;
        }

        /// <summary>
        /// Draws the background through the base class, then all eleven icons, then the gold amount
        /// again in gold, 13 pixels right of and 6 pixels above the gold icon's position.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, SpriteFont font)
        {
            base.Draw(spriteBatch, font);

            for (int i = 0; i < InformationIcon.Length; i++)
            {
                InformationIcon[i].Draw(spriteBatch, font);
            }
            spriteBatch.DrawString(font, InformationIcon[9].text, InformationIcon[9].Position + new Vector2(13, -6), Color.Gold);
        }
    }
}
