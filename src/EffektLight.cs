/*
 * Draws a glowing object trailed by eight copies that a background thread keeps shifting along its
 * path. Every Speed milliseconds the loop moves each copy to the position of the next and the last
 * copy to the light, so older positions lag behind. Draw paints the trail first and the light on
 * top.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using System.Threading;
#endregion

namespace MeltaTix
{
    class EffektLight : Object
    {
        public Thread UpdateThread;
        public List<Object> Tail = new List<Object>();
        public int Speed = 16;
        public Random r = new Random();

        public bool IsAlive = true;


        public EffektLight()
        {
            // Only creates the thread. Update needs a filled Tail, so LoadGraphics must run before
            // the thread starts, and the loop ends once IsAlive is false.
            UpdateThread = new Thread(Update);
            Size = 0.5f;
            Radie  = 25 * Size;
        }

        public void LoadGraphics(Texture2D Gfx)
        {
            this.Gfx = Gfx;
            for (int i = 0; i < 8; i++)
            {
                // The size factor 1 - (9 - i) / 19 gives about 0.53 of Size at index 0, the oldest
                // position, and about 0.89 at index 7. Alpha falls by 42 per index.
                this.Tail.Add(new Object { ObjectColor = new Color((int)ObjectColor.R, (int)ObjectColor.G, (int)ObjectColor.B, 255 - (42 * i)),Position = Position, Angle = r.Next(-10, 10), Gfx = Gfx, Radie = Radie, Size = (1 - ((9 - i) / 19f)) * Size });
            }
        }

        public void LoadGraphics()
        {
            this.Gfx = Storage.TexMagicLight;
            for (int i = 0; i < 8; i++)
            {
                this.Tail.Add(new Object { ObjectColor = ObjectColor, Position = new Vector2(234523, 2345), Angle = Angle, Gfx = Gfx, Radie = Radie, Size = (1 - ((9 - i) / 19f)) * Size });
            }
        }

        public virtual void Update()
        {
            while (IsAlive)
            {
                Thread.Sleep(Speed);

                for (int i = 0; i < Tail.Count - 1; i++)
                {
                    Tail[i].Position = Tail[i + 1].Position;
                    // Each step also gives every copy a random whole-number angle from -10 to 9.
                    Tail[i].Angle = r.Next(-10, 10);
                }

                Tail[Tail.Count - 1].Position = Position;
                Tail[Tail.Count - 1].Angle = r.Next(-10, 10);

            }

        }

        public override void Draw(SpriteBatch spritebatch, Vector2 DrawOffset, float Zoom)
        {
            foreach (Object element in Tail)
            {
                element.Draw(spritebatch, DrawOffset, Zoom);
            }

            base.Draw(spritebatch, DrawOffset, Zoom);
        }
    }
}
