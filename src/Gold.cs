/*
 * A gold item worth 10 by default; LoadGraphics gives it the gold sack icon.
 */
using Microsoft.Xna.Framework;
namespace MeltaTix
{
    class Gold : Item
    {
        public Gold()
        {
            GoldValue = 10;
        }
        public override void LoadGraphics()
        {
            IconGfx = Storage.TexIconGoldSack;
        }
    }
}
