/*
 * Base for every drawn game object. It holds world position, texture, tint, scale, facing angle
 * and draw layer, and draws the texture centred on its position in a camera view set by an offset
 * and a zoom. It also supplies movement helpers. MoveObject decays Direction and returns the next
 * position without applying it. The CalculateAngle overloads turn an angle toward a target by at
 * most a turn speed, and WrapAngle keeps angles in -pi..pi.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MeltaTix
{
    class Object
    {

         public Vector2 Position;
         

         public Texture2D Gfx;
         public float Radie;
         public Color ObjectColor = new Color(255, 255, 255, 255);
         public float Size = 1;
         public float Angle;
         public float Layer = 1f;
         public Vector2 Direction = Vector2.Zero;

        
        public Object()
        {
            Position = new Vector2(0, 0);
            // Draw adds pi/2 to Angle, so this default draws the texture with a full 2pi turn,
            // which means no visible rotation.
            Angle = 3*(float)Math.PI / 2;
            
        }

        public virtual void Draw(SpriteBatch spritebatch, Vector2 DrawOffset, float Zoom)
        {
            // Screen position is (Position - DrawOffset) * Zoom plus the screen centre. For
            // example, position (110, 50), offset (100, 50) and zoom 2 give (20, 0) from the
            // centre. The origin is the texture centre, so rotation and scaling pivot on Position.
            if (Gfx != null)
                spritebatch.Draw(Gfx, (Position - DrawOffset) * Zoom + MainGame.ScreenSize / 2, null, ObjectColor, Angle + (float)(Math.PI / 2), new Vector2(Gfx.Width / 2, Gfx.Height / 2), Size*Zoom, SpriteEffects.None, Layer);
        }


        public Vector2 MoveObject(GameTime gameTime)
        {
            Vector2 NewPos = Vector2.Zero;
            // NewPos is still zero here, so Direction shrinks by Direction * ms / 100. A 16 ms
            // frame keeps 84% of it. The returned position uses the already reduced Direction.
            Vector2 DirectionReducer = (Direction - NewPos) * (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            Direction -= DirectionReducer / 100;
            NewPos = Direction * (float)gameTime.ElapsedGameTime.TotalMilliseconds + Position;
            return NewPos;                  
        }

        public float CalculateAngle(Vector2 Position, Vector2 TurnPosition, float CurrentAngle, float TurnSpeed)
        {
            float AngleBetweenObject = (float)Math.Atan2(TurnPosition.Y - Position.Y, TurnPosition.X - Position.X);
            // Wrapping the difference gives the shorter way round. For example, current 3 and
            // target -3 differ by -6, which wraps to about 0.28, so the angle turns forward
            // through pi. The turn is then clamped to plus or minus TurnSpeed.
            float NewTurnSpeed = WrapAngle(AngleBetweenObject - CurrentAngle);
            NewTurnSpeed = MathHelper.Clamp(NewTurnSpeed, -TurnSpeed, TurnSpeed);
            return WrapAngle(CurrentAngle + NewTurnSpeed);
        }

        public float CalculateAngle(Vector2 Position, Vector2 TurnPosition)
        {
            return (float)Math.Atan2(TurnPosition.Y - Position.Y, TurnPosition.X - Position.X);            
        }

        public float CalculateAngle(float TurningAngle, float CurrentAngle, float TurnSpeed)
        {
            float NewAngle = WrapAngle(TurningAngle);
            float NewTurnSpeed = WrapAngle(NewAngle - CurrentAngle);
            NewTurnSpeed = MathHelper.Clamp(NewTurnSpeed, -TurnSpeed, TurnSpeed);
            return WrapAngle(CurrentAngle + NewTurnSpeed);
        }

        public Vector2 Push(float Angle, float Power)
        {
            // Returns a vector of length Power pointing along Angle.
            return new Vector2((float)Math.Cos(Angle), (float)Math.Sin(Angle)) * Power;
        }

        public static float WrapAngle(float radians)
        {
            // The loops handle angles that are several full turns out of range, not only one.
            while (radians < -MathHelper.Pi)
            {
                radians += MathHelper.TwoPi;
            }
            while (radians > MathHelper.Pi)
            {
                radians -= MathHelper.TwoPi;
            }
            return radians;
        }

    }
}
