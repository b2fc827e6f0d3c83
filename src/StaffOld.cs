/*
 * Defines the old staff weapon: the constructor fixes its stats and gold value, and LoadGraphics
 * assigns its walk, attack and block animations and its inventory icon from Storage.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace MeltaTix
{
    class StaffOld:Weapon
    {

        public StaffOld()
        {
            IsAnimated = true;
            WeaponType = WeaponTypes.Staff;
            Damage = 10;
            AttackSpeed = 15;
            GoldValue = 220;
            Name = "Old Staff";
            Description = "This old staff is nearly 200 years old and have powerful magical effects";
            // A MaxStack of 1 keeps the staff out of stack merging and splitting in InventoryBox
            // and out of per-use consumption in ItemSlot.
            MaxStack = 1;
            Stack = 1;
            AttackRange = 40;
        }

        public override void LoadGraphics()
        {
            Walk = new Animation(Storage.TexWalkStaffOld, 2, 0, true);
            Use = new Animation(Storage.TexAttackStaffOld, 4, 0, false);
            Block = new Animation(Storage.TexBlockStaffOld, 2, 0, false);
            IconGfx = Storage.TexIconStaffOld;
        }
    }
}
