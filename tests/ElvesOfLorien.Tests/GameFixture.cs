using System;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using MeltaTix;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElvesOfLorien.Tests
{
    // One real MainGame (window, GraphicsDevice, content) for all tests, run in the output folder
    // as the game itself runs, with a clean Content/Saves.
    public class GameFixture : IDisposable
    {
        internal MainGame Game;

        public GameFixture()
        {
            // The Content and Content/Saves paths in every test are relative, so the working
            // directory must be the output folder before the game or any save is touched.
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            // Leftover slots or score files from an earlier run would change what the menu and
            // save tests see.
            if (Directory.Exists("Content/Saves")) Directory.Delete("Content/Saves", true);
            Directory.CreateDirectory("Content/Saves");
            Game = new MainGame();
            // One frame initialises the game, so the GraphicsDevice and its content exist before
            // the first test asks for them.
            Game.RunOneFrame();
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    /// <summary>
    /// Every class in this collection shares the one MainGame, its static state and the working
    /// directory; test parallelization is disabled so two tests never drive them at once.
    /// </summary>
    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }

    // Mouse and keyboard as PlayerInput.Update would read them, one frame a call.
    internal static class Play
    {
        /// <summary>
        /// Every frame reports 16 ms elapsed, so time-based values grow 0.016 s a frame: 50 frames
        /// is 0.8 s.
        /// </summary>
        public static GameTime Time = new GameTime(TimeSpan.FromSeconds(10), TimeSpan.FromMilliseconds(16));

        public static void Step(PlayerInput input, int x, int y, bool left = false, bool right = false, params Keys[] keys)
        {
            // Current moves to Previous first, so a press this frame after a release last frame is
            // seen as an edge.
            input.PreviousMouseState = input.CurrentMouseState;
            input.PreviousKeyboardState = input.CurrentKeyboardState;
            // The scroll value carries over, so a step never adds a wheel movement.
            input.CurrentMouseState = new MouseState(x, y, input.PreviousMouseState.ScrollWheelValue,
                left ? ButtonState.Pressed : ButtonState.Released, ButtonState.Released,
                right ? ButtonState.Pressed : ButtonState.Released, ButtonState.Released, ButtonState.Released);
            input.CurrentKeyboardState = new KeyboardState(keys);
            input.Position = new Vector2(x, y);
            input.Pointer.X = x;
            input.Pointer.Y = y;
        }

        // Presses and releases the left button over a point, updating the screen after each frame.
        public static void Click(PlayerInput input, Vector2 at, Action update)
        {
            Step(input, (int)at.X, (int)at.Y, true); update();
            Step(input, (int)at.X, (int)at.Y); update();
        }

        public static T Field<T>(object o, string name)
        {
            // A wrong name finds no field and fails with a NullReferenceException; properties are
            // not found this way.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }
    }
}
