/*
 * A timed buff that keeps a light effect placed on whoever carries it and switches the light off
 * when the buff runs out or is ended.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System.Threading;
using Microsoft.Xna.Framework.Graphics;

namespace MeltaTix
{
    class BuffTail : Buff
    {
        public BuffTail() {

        }

        public EffektLight Tail = new EffektLight();

        public override void LoadGraphics() {
            this.buffType = BuffType.EOT;
        }

        public override void Update( Hero hero){
            Tail.Position = hero.Position;
            // Duration drops by one per update and the buff ends only once it goes below zero, so
            // a Duration of 3 lasts four updates.
            Duration--;
            if (Duration < 0){
                HasEnded = true;
                Tail.IsAlive = false;
            }
        }

        public override void Update(Enemy enemy){
            Tail.Position = enemy.Position;
            Duration--;
            if (Duration < 0){
                HasEnded = true;
                Tail.IsAlive = false;
            }
        }
        public override void Draw(SpriteBatch spritebatch, Vector2 DrawOffset, float Zoom){
            Tail.Draw(spritebatch, DrawOffset, Zoom);
        }

        public override void End() {
            Tail.IsAlive = false;
            Tail.UpdateThread = new Thread(Tail.Update);
        }
    }
}
