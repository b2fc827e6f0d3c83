/*
 * A global spell that uses up the caster's magic light, ends every shield buff already on the
 * caster and adds a new MagicShieldBuff at the caster's position.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Security.Cryptography;

namespace MeltaTix
{
    class SpellMagicShield : Spell
    {
        public SpellMagicShield()
            : base()
        {
            SpellType = SpellTypes.Global;
            IconGfx = Storage.Content.Load<Texture2D>("Icons\\IconSpellMagicShield");
            GoldValue = 260;
            MagicEffect = 5;
            MagicConsume = 2.5f;
            Name = "Magic Shield";
            Description = "Protects the caster from taking damage. The amount of damage to protect depends on the casters Intelligence";
            Hold = false;
        }

        public override void Use(GameTime gameTime, List<Shot> AllShots, List<AOE> AllAOE, Hero Caster)
        {
            Caster.MagicLight.IsAlive = false;
            ///remove old shield if any
            
            for (int i = 0; i < Caster.AllBuffs.Count; i++)
            {
                // Matches by type name, so every older shield is flagged ended and only the new
                // one stays active.
                if (Caster.AllBuffs[i].ToString() == "MeltaTix.MagicShieldBuff")
                {
                    Caster.AllBuffs[i].HasEnded = true;
                }
            }
            MagicShieldBuff m = new MagicShieldBuff();
            // Duration and Max start equal at (int)(5 * total magic damage), so 12.5 gives 62.
            m.Duration = m.Max = (int)(MagicEffect * Caster.getTotalMagicDamage());
            m.Position = Caster.Position;
            Caster.AllBuffs.Add(m);
        }
    }
}
