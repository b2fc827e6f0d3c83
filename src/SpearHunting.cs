/*
 * Defines the hunting spear weapon. The constructor sets its stats and shop text. LoadGraphics
 * attaches its walk, use and block animations and its icon from stored textures.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MeltaTix
{
	internal class SpearHunting : Weapon
	{
		public SpearHunting()
		{
			this.IsAnimated = true;
			this.WeaponType = Weapon.WeaponTypes.Spear;
			this.Damage = 7;
			// These values set the spear's stats. Other Weapon subclasses can be compared against
			// them when balancing.
			this.AttackSpeed = 16;
			this.AttackRange = 50;
			this.GoldValue = 200;
			this.Name = "Hunting Spear";
			this.Description = "The perfect weapon for hunting. Balanced range, damage and speed.";
		}

		public override void LoadGraphics()
		{
			// Walk is the only animation built with the final flag true; Use and Block get false.
			this.Walk = new Animation(Storage.TexWalkSpearHunting, 2, 0, true);
			this.Use = new Animation(Storage.TexAttackSpearHunting, 4, 0, false);
			this.Block = new Animation(Storage.TexBlockSpearHunting, 2, 0, false);
			this.IconGfx = Storage.TexIconSpearHunting;
		}
	}
}
