/*
 * An arrow item whose stack size is rolled as 2 or 3 on creation, since Random.Next excludes its
 * upper bound, and whose icon is a shared preloaded texture.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;

using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace MeltaTix
{
    class ItemArrow:Item
    {
        public ItemArrow() {
            this.Stack = Storage.random.Next(2, 4);
            this.GoldValue = 2;
            this.Name = "Arrows";
            this.Description = "Arrows are used to fire a bow. Keep an eye on your stock, because without arrows, your bow is usless";
        }
        public override void LoadGraphics() {
            IconGfx = Storage.TexIconArrows;
        }
    }
}
