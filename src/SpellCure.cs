/*
 * A global healing spell whose Use turns the caster's magic light into a CureAOE burst, with power
 * scaled by the caster's magic damage, and plays the cure sound and effect.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;


namespace MeltaTix
{
    class SpellCure : Spell
    {
        public SpellCure() {
            SpellType = SpellTypes.Global;
            this.IconGfx = Storage.Content.Load<Texture2D>("Icons\\IconSpellCure");
            this.GoldValue = 230;
            this.MagicEffect = 2;
            this.MagicConsume = 4;
            this.Name = "Cure";
            this.Description = "Heal yourself and every frendly person around you, The amount of healed health increases with the spellcasters Intelligence.";
            this.Hold = false;
        }

        public override void Use(GameTime gameTime, List<Shot> AllShots, List<AOE> AllAOE, Hero Caster) {
            AOE cure = new CureAOE();
            cure.Position = Caster.MagicLight.Position;
            // Healing per target is twice the caster's total magic damage, e.g. 15 gives 30.
            cure.MagicPower = this.MagicEffect * Caster.getTotalMagicDamage();
            cure.Size =Caster.MagicLight.Size*2.2f;
            cure.LoadGraphics();
            // The light takes the burst's green colour and is switched off, so the light ends as
            // the burst starts.
            Caster.MagicLight.ObjectColor = cure.ObjectColor;
            Caster.MagicLight.IsAlive = false;
            AllAOE.Add(cure);
            Storage.SoundCure.Play(Storage.SoundEffectVolume,0,0);
            Effect CureSpell = new Effect(Storage.TexCure, 1f, Caster.MagicLight.Position, 3, 14);
            GameOn.AllEffects.Add(CureSpell);

        }
    }
}
