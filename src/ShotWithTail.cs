/*
 * A shot that drags an EffektLight behind it. LoadGraphics sets up the light and starts the
 * light's own update thread in place of the sprite animation thread. Update moves the shot and
 * then places the light on it. Draw paints the light over the shot, and End stops the light's
 * thread.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MeltaTix
{
    class ShotWithTail : Shot
    {
        public EffektLight LightEffect = new EffektLight();

        public ShotWithTail()
        {
            IsAlive = true;     
        }

        /// <summary>
        /// Base is not called, so no Animate thread starts for the shot, IsAnimated stays false,
        /// and Height and Width are not computed.
        /// </summary>
        public override void LoadGraphics()
        {
            LightEffect.Size = 0.7f;
            // The color is copied now, so a subclass must set ObjectColor in its constructor, as
            // MagicMissile does, before LoadGraphics runs.
            LightEffect.ObjectColor = ObjectColor;
            LightEffect.Speed = 33;
            LightEffect.LoadGraphics();
            LightEffect.UpdateThread.Start();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // The light is moved after the base update, so it sits on this frame's new position.
            LightEffect.Position = Position;
        }

        public override void Draw(SpriteBatch spritebatch, Vector2 DrawOffset, float Zoom)
        {
            base.Draw(spritebatch, DrawOffset, Zoom);
            LightEffect.Draw(spritebatch, DrawOffset, Zoom);
        }

        public override void End()
        {
            // Only the light's IsAlive is cleared, which ends its update thread. The shot's own
            // flags are left unchanged.
            LightEffect.IsAlive = false;
        }

    }
}
