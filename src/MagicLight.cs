/*
 * A spell light that grows to a size set by Intelligence and shrinks away once Dying is set.
 * Update loops until IsAlive is false, blocking its caller. Each pass sleeps Speed ms, moves every
 * tail segment to the next segment's position with a small random angle, and puts the last segment
 * at the light's own position.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using System.Threading;
namespace MeltaTix
{
    class MagicLight : EffektLight
    {
        public float Intelligence;
        public bool Dying = false;
        public MagicLight(float Intelligence, Vector2 Pos, Color color)
        {
            this.Intelligence = Intelligence;
            Size = 0;
            Position = Pos;
            ObjectColor = color;
        }
        public override void Update()
        {
            while (IsAlive)
            {
                Thread.Sleep(Speed);

                for (int i = 0; i < Tail.Count - 1; i++)
                {
                    Tail[i].Position = Tail[i + 1].Position;
                    Tail[i].Angle = r.Next(-10, 10);
                }
                Tail[Tail.Count - 1].Position = Position;
                Tail[Tail.Count - 1].Angle = r.Next(-10, 10);
                // Growth stops at 0.4 plus Intelligence / 60, capped at 0.8. An Intelligence of 12
                // gives a limit of 0.6, reached after about 30 steps of 0.02.
                if (Size < 0.4f + Intelligence / 60 && Size < 0.8f)
                {
                    Size += 0.02f;
                    for (int i = 0; i < Tail.Count; i++)
                    {
                        // Segment i gets 1 - (9 - i) / 19 of Size, so segment 0 gets 10/19 of it
                        // and segment 9 gets all of it.
                        Tail[i].Size = (1 - ((9 - i) / 19f)) * Size;
                    }
                }
                // Dying subtracts 0.04 per pass, but growth still adds 0.02 while Size is below
                // the limit. The net shrink is therefore 0.02 per pass until Size reaches zero.
                if (Dying)
                {
                    Size -= 0.04f;
                    for (int i = 0; i < Tail.Count; i++)
                    {
                        Tail[i].Size = (1 - ((9 - i) / 19f)) * Size;
                    }
                    if (Size <= 0)
                        IsAlive = false;
                }
            }
        }
    }
}
