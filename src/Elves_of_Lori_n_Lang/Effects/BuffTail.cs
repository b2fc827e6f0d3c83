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
            Duration--;
            if (Duration < 0){
                HasEnded = true;
                Tail.UpdateThread.Abort();
            }
        }

        public override void Update(Enemy enemy){
            Tail.Position = enemy.Position;
            Duration--;
            if (Duration < 0){
                HasEnded = true;
                Tail.UpdateThread.Abort();
            }
        }
        public override void Draw(SpriteBatch spritebatch, Vector2 DrawOffset, float Zoom){
            Tail.Draw(spritebatch, DrawOffset, Zoom);
        }

        public override void End() {
            Tail.UpdateThread.Abort();
            Tail.UpdateThread = new Thread(Tail.Update);
        }
    }
}
