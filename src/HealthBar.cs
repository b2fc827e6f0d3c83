/*
 * Colors the health bar by how full it is, then hands the values to the base bar update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
namespace MeltaTix
{
    class HealthBar : Bar
    {
        public HealthBar()
        {
            ObjectColor.B = 50;
            ObjectColor.R = 50;
        }
        public override void Update(int Value, int MaxValue)
        {
            // Casting to float avoids integer division, which would give 0 for any Value below
            // MaxValue. At 30 of 100 the ratio is 0.3, so red becomes 255 and green becomes 0,
            // giving a red bar.
            if (((float)Value / (float)MaxValue) < 0.8)
            {
                ObjectColor.R = 255;
            }
            else
            {
                ObjectColor.R = 50;
            }
            if (((float)Value / (float)MaxValue) < 0.4)
            {
                ObjectColor.G = 0;
            }
            else
            {
                ObjectColor.G = 255;
            }
            base.Update(Value, MaxValue);
        }
    }
}
