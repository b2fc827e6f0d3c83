/*
 * Defines an animated knife weapon: the constructor sets its combat and shop numbers, and
 * LoadGraphics builds walk, attack and block animations plus an icon from Storage textures.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MeltaTix
{
    class DaggersIron : Weapon
    {
        public DaggersIron() 
        { 
            IsAnimated = true;
            WeaponType = Weapon.WeaponTypes.Knives;
            Damage= 12;
            AttackSpeed = 21;
            AttackRange = 32;
            GoldValue = 270;
            Name = "Iron Daggers";
            Description = "These daggers are used for killing quickly and got pretty long range comparing with other daggers.";
        }
        public override void LoadGraphics()
        {
            // Only Walk passes true as the last Animation argument; Use and Block pass false.
            Walk = new Animation(Storage.TexWalkDaggersIron, 2, 0, true);
            Use = new Animation(Storage.TexAttackDaggersIron, 4, 0, false);
            Block = new Animation(Storage.TexBlockDaggersIron, 2, 0, false);
            IconGfx = Storage.TexIconDaggersIron;
        }
    }
}
