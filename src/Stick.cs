/*
 * Defines the stick, a spear-type weapon with 2 damage, 14 attack speed and 40 range that holds
 * one item per stack. LoadGraphics builds its animations from Storage textures.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
namespace MeltaTix
{
    class Stick : Weapon
    {
        public Stick()
        {
            IsAnimated = true;
            WeaponType = WeaponTypes.Spear;
            Damage = 2;
            AttackSpeed = 14;
            GoldValue = 30;
            Name = "Stick";
            Description = "This stick can be used as a weapon, but almost a useless one.";
            MaxStack = 1;
            Stack = 1;
            AttackRange = 40;
        }
        public override void LoadGraphics()
        {
            // Walking loops on a two by two grid. Attacking plays once on a four by four grid, and
            // blocking plays once on a two by two grid.
            Walk = new Animation(Storage.TexWalkStick, 2, 0, true);
            Use = new Animation(Storage.TexAttackStick, 4, 0, false);
            Block = new Animation(Storage.TexBlockStick, 2, 0, false);
            IconGfx = Storage.TexIconStick;

        }
    }
}
