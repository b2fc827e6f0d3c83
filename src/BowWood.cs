/*
 * Defines the wooden bow. The constructor sets fixed stats and a stack of one, and LoadGraphics
 * binds its walk, attack and block animations, its arrow shot and its icon from textures held in
 * Storage.
 */
#region Using Statements
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
#endregion
namespace MeltaTix
{
    class BowWood : Weapon
    {


        public BowWood()
            : base()
        {
            IsAnimated = true;

            this.WeaponType = WeaponTypes.Bow;
            this.Damage = 5;
            this.AttackSpeed = 13;
            this.GoldValue = 100;
            this.Name = "Wood Bow";
            this.Description = "This bow is a standard bow. Very cheep and usefull.";
            // MaxStack and Stack of 1 keep each bow a single item.
            this.MaxStack = 1;
            this.Stack = 1;
        }

        public override void LoadGraphics()
        {
            Walk = new Animation(Storage.TexWalkBowWood, 2, 0, true);
            Use = new Animation(Storage.TexAttackBowWood, 4, 0, false);
            Block = new Animation(Storage.TexBlockBowWood, 2, 0, false);

            GfxShot = Storage.TexArrowShot;

            IconGfx = Storage.TexIconBowWood;
        }

    }
}
