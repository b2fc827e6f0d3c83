/*
 * A green healing burst whose Use heals one character by the burst's MagicPower, never above its
 * maximum, and shows a cure effect on it.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;


namespace MeltaTix
{
    class CureAOE : MagicExplode
    {
        public CureAOE() {
            this.IsFriendly = false;
            Radie = 70;
            ObjectColor = new Color(88, 255, 61, 255);
            // The float channels must match ObjectColor because MagicExplode fades the colour from
            // these values.
            a = 255;
            r = 88;
            g = 255;
            b = 61;
        }

        public override void Use(Character Target) {
            Effect CureSpell = new Effect(Storage.Content.Load<Texture2D>("Buff\\CureBuff"), 0.4f, Target.Position, 3, 20);
            GameOn.AllEffects.Add(CureSpell);
            Target.HP += this.MagicPower;
            if (Target.HP > Target.HPMax) Target.HP = Target.HPMax;
        }
    }
}
