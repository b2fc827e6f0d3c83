/*
 * Shows the stat upgrade screen: six buttons, one per attribute, each offering to raise that
 * attribute for an xp cost. Load must run with the hero before Update or Draw, because it builds
 * each button's label, cost and wrapped help text from the hero's current values. Update shows the
 * hovered button's help and, on a click, records that button's cost in xp and its index in status.
 * GetStatus then raises the attribute at that index, using the same order as the buttons.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;


namespace MeltaTix
{
    class EvolveBox : StatusScreenBox
    {
        DescriptionBox Description = new DescriptionBox();
        /// <summary>
        /// Button order is Strength, Toughness, Agility, Condition, Intelligence, Willpower, and
        /// GetStatus relies on this same order.
        /// </summary>
        public EvolveButton[] LevelUpButton = new EvolveButton[6];
        /// <summary>
        /// xp holds the last clicked cost and status holds its index. Both keep their values until
        /// the next click, and status starts at 0, which GetStatus treats as Strength.
        /// </summary>
        public int xp;
        public int status;
        public void Load(ContentManager Content, Hero Player, SpriteFont font)
        {
            // The cost is 12 xp per current point plus 30, so a Strength of 5 costs 5 * 12 + 30 =
            // 90 xp. The buttons sit in three columns of two rows.
            LevelUpButton[0] = new EvolveButton() { Position = new Vector2(MainGame.ScreenSize.X / 2 - 182, 323), Name = "Upgrade Strength for " + (Player.Str * 12 + 30) + " xp?", Description = TextBox.parseText("Upgrade your Strength to increase your max Health by 3 and Melee Damage by " + Player.MeleeDamagePlus, font, 650) };
            // The cost is also stored as the button's text, and Update parses it back into xp, so
            // text must stay a plain integer.
            LevelUpButton[0].text = (Player.Str * 12 + 30).ToString();
            LevelUpButton[1] = new EvolveButton() { Position = new Vector2(MainGame.ScreenSize.X / 2 - 182, 389), Name = "Upgrade Toughness for " + (Player.Tou * 12 + 30) + " xp?", Description = TextBox.parseText("Upgrade your Toughness to increase your Defence by " + Player.ArmorPlus +"\nand max Health by 6", font, 650) };
            LevelUpButton[1].text = (Player.Tou * 12 + 30).ToString();
            // Bonuses are multiplied by 0.002 and 60 before display, so a MovementSpeedPlus of 5
            // shows as 5 * 0.002 * 60 = 0.6.
            LevelUpButton[2] = new EvolveButton() { Position = new Vector2(MainGame.ScreenSize.X / 2 + 48, 323), Name = "Upgrade Agility for " + (Player.Agi * 12 + 30) + " xp?", Description = TextBox.parseText("Upgrade your Agility to increase your Movement speed by " + Player.MovementSpeedPlus * 0.002f * 60 + "\nand Ranged damage by " + Player.RangedDamagePlus, font, 650) };
            LevelUpButton[2].text = (Player.Agi * 12 + 30).ToString();
            LevelUpButton[3] = new EvolveButton() { Position = new Vector2(MainGame.ScreenSize.X / 2 + 48, 389), Name = "Upgrade Condition for " + (Player.Con * 12 + 30) + " xp?", Description = TextBox.parseText("Upgrade your Condition to increase your Max Energy by 5, Energy Regeneration by " + Player.EPRegPlus * 0.002f * 60 + " per second and Stamina by "+Player.StaminaPlus, font, 650) };
            LevelUpButton[3].text = (Player.Con * 12 + 30).ToString();
            LevelUpButton[4] = new EvolveButton() { Position = new Vector2(MainGame.ScreenSize.X / 2 + 268, 323), Name = "Upgrade Intelligence for " + (Player.Int * 12 + 30) + " xp?", Description = TextBox.parseText("Upgrade your Intelligence to increase your Magic Damage by " + Player.MagicDamagePlus + "\nand max Energy by 5", font, 650) };
            LevelUpButton[4].text = (Player.Int * 12 + 30).ToString();
            LevelUpButton[5] = new EvolveButton() { Position = new Vector2(MainGame.ScreenSize.X / 2 + 268, 389), Name = "Upgrade Willpower for " + (Player.Will * 12 + 30) + " xp?", Description = TextBox.parseText("Upgrade your Willpower to increase your Magic Control by " + Player.MagicControlPlus + ", Magic Armor by " + Player.MagicArmorPlus +" and Energy Regeneration by " + Player.EPRegPlus *0.002f * 60 +" /second", font, 650) };
            LevelUpButton[5].text = (Player.Will * 12 + 30).ToString(); 
            // Button graphics load only after all six buttons exist.
            for (int i = 0; i < LevelUpButton.Length; i++)
            {
                LevelUpButton[i].LoadGraphics();
            }
            Description.Load(Content);
            GfxBackround = Content.Load<Texture2D>("Backrounds\\MenuSpecScreen");
            base.Load(Content);
        }
        public override void Update(GameTime gameTime, PlayerInput Input)
        {
            // Clearing the description first means it shows only while a button is hovered in this
            // frame. If several buttons are hovered, the last one in index order wins.
            Description.Name = null;
            Description.Description = null;
            for (int i = 0; i < LevelUpButton.Length; i++)
            {
                LevelUpButton[i].Update(gameTime, Input);
                if (LevelUpButton[i].Hover)
                {
                    Description.Name = LevelUpButton[i].Name;
                    Description.Description = LevelUpButton[i].Description;
                    // A click counts only on a hovered button, and int.Parse reads back the cost
                    // stored in that button's text.
                    if (LevelUpButton[i].Click)
                    {
                        xp = int.Parse(LevelUpButton[i].text);
                        status = i;
                    }
                }
            }
        }
        public override void Draw(SpriteBatch spriteBatch, SpriteFont font) 
        {
            base.Draw(spriteBatch, font);
            for (int i = 0; i < LevelUpButton.Length; i++)
            {
                LevelUpButton[i].Draw(spriteBatch);
            }   
            // When nothing is hovered, Update leaves Name null, so the description box is not
            // drawn.
            if (Description.Name != null)
            {
                Description.Draw(spriteBatch, font);
            }
        }
        /// <summary>
        /// Raises the attribute chosen by status by one, then lets the hero recompute the values
        /// that depend on it. This method does not subtract the xp cost, and a status outside 0 to
        /// 5 raises nothing.
        /// </summary>
        public void GetStatus(Hero PlayerHero)
        {
            if (status == 0) { PlayerHero.Str += 1; }
            if (status == 1) { PlayerHero.Tou +=1; }
            if (status == 2) { PlayerHero.Agi += 1; }
            if (status == 3) { PlayerHero.Con +=1; }
            if (status == 4) { PlayerHero.Int += 1; }
            if (status == 5){  PlayerHero.Will +=1; }
            PlayerHero.UpdateStatus();
        }
    }
}
