/*
 * Defines the wooden staff, which has lower damage and gold value than the old staff and a
 * slightly lower attack speed value. The constructor sets its stats and LoadGraphics assigns its
 * animations and icon from Storage.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace MeltaTix
{
    class StaffWood:Weapon
    {

        public StaffWood()
        {
            IsAnimated = true;
            WeaponType = WeaponTypes.Staff;
            Damage = 4;
            AttackSpeed = 14;
            GoldValue = 70;
            Name = "Wood Staff";
            Description = "This staff is made of wood and have enchanted magical effects. It's easy mistaken for a simple stick";
            // A single-item stack, so it is never merged, split or used up per use.
            MaxStack = 1;
            Stack = 1;
            AttackRange = 40;
        }
        public override void LoadGraphics()
        {
            Walk = new Animation(Storage.TexWalkStaffWood, 2, 0, true);
            Use = new Animation(Storage.TexAttackStaffWood, 4, 0, false);
            Block = new Animation(Storage.TexBlockStaffWood, 2, 0, false);
            IconGfx = Storage.TexIconStaffWood;

        }
    }
}
