/*
 * Drives the overworld in a live GameOn. World starts a Story game with the enemy spawner off
 * unless asked, places and clears enemies under the enemy list's lock, steps one frame per call
 * with the mouse east of the hero, draws with MainGame's font and polls conditions. The tests
 * check what the shipped map files contain, how walking meets a bush, a tree and the pond while
 * the camera follows, how crossing the east edge brings in the neighbouring map and is saved
 * relative to it, and how the door leads into the shop house and back out.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MeltaTix;
using Xunit;

namespace ElvesOfLorien.Tests
{
    // A running GameOn as MainGame.CheckIfLoadGame starts it, fed one frame a call; end it with Exit().
    internal static class World
    {
        /// <summary>
        /// A new character is made when no hero is given. The game is returned loaded, with the
        /// camera wait capped at Until's three seconds.
        /// </summary>
        public static GameOn Start(Hero hero = null, bool spawner = false)
        {
            if (hero == null) { hero = new Adventurer(); hero.StartNewCharacter(); }
            var g = new GameOn { Mode = GameOn.GameMode.Story, PlayerHero1 = hero };
            // without the spawner no enemy comes but those a test puts
            if (!spawner) typeof(GameOn).GetField("GameIsRunning", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(g, false);
            g.Load(Storage.Content);
            // the camera goes to hero.DrawOffset, which his update thread sets only after its first sleep
            Until(() => hero.DrawOffset == hero.Position);
            return g;
        }

        /// <summary>
        /// Returns the game's own list, so locking it or adding to it acts on the enemies the game
        /// updates.
        /// </summary>
        public static List<Enemy> Enemies(GameOn g) { return Play.Field<List<Enemy>>(g, "AllEnemies"); }

        // As the spawner adds one, facing the hero.
        public static Enemy Put(GameOn g, string kind, Vector2 offset)
        {
            // The kind is a bare class name and the namespace is prefixed here. The angle is that
            // of the vector from the enemy back to the hero: an offset of (200, 60) gives
            // Atan2(-60, -200), about -2.85 rad.
            Enemy e = Enemy.GetEnemy("MeltaTix." + kind);
            e.Position = g.PlayerHero1.Position + offset;
            e.LoadGraphics();
            e.Angle = (float)Math.Atan2(-offset.Y, -offset.X);
            lock (Enemies(g)) Enemies(g).Add(e);
            return e;
        }

        public static void Clear(GameOn g)
        {
            var all = Enemies(g);
            // Each enemy is suspended with the same call TItems.End makes on the hero before the
            // list is emptied, all inside one lock.
            lock (all) { foreach (var e in all) e.SuspendAnimation(); all.Clear(); }
        }

        // One frame; the mouse right of the screen centre (the hero faces east).
        public static void Frame(GameOn g, PlayerInput input, params Keys[] keys) { Frame(g, input, false, false, keys); }
        public static void Frame(GameOn g, PlayerInput input, bool left, bool right, params Keys[] keys)
        {
            Play.Step(input, 600, 300, left, right, keys);
            g.Update(Play.Time, input);
        }

        public static void Draw(MainGame m, GameOn g)
        {
            // A new SpriteBatch is made for each call and disposed at its end; the font is
            // MainGame's Font1.
            using (var b = new SpriteBatch(m.GraphicsDevice)) { b.Begin(); g.Draw(b, Play.Field<SpriteFont>(m, "Font1")); b.End(); }
        }

        // Frames (or only waiting) until done, at most ms.
        public static bool Until(Func<bool> done, Action frame = null, int ms = 3000)
        {
            var watch = Stopwatch.StartNew();
            // frame, when given, runs before every 5 ms sleep, so a walk goes on until done holds
            // or ms runs out. done is asked once more at the end.
            while (!done() && watch.ElapsedMilliseconds < ms) { if (frame != null) frame(); Thread.Sleep(5); }
            return done();
        }
    }

    [Collection("Game")]
    public class MapTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own PlayerInput, shared
        /// by all of that test's frames.
        /// </summary>
        readonly PlayerInput input = new PlayerInput();
        readonly MainGame game;
        public MapTests(GameFixture fixture) { game = fixture.Game; }

        /// <summary>
        /// A map loaded outside any game, so its contents are seen in the file's own coordinates.
        /// </summary>
        static Map Loaded(string name)
        {
            var map = new Map(name);
            map.Load(Storage.Content);
            return map;
        }

        [Fact]
        public void EachShippedMapLoadsItsSizeNeighboursTilesWaterObjectsDoorAlliesAndEnemyTable()
        {
            Map one = Loaded("EndlessForest1"), two = Loaded("EndlessForest2"), house = Loaded("HouseShop");

            Assert.Equal(new Rectangle(0, 0, 1800, 1800), one.MapRect);
            // RelatedMaps has four entries, with "None" where there is no neighbour. Index 1 of
            // EndlessForest1 and index 3 of EndlessForest2 name each other, and the walking tests
            // show EndlessForest2 lying east.
            Assert.Equal(new[] { "None", "EndlessForest2", "None", "None" }, one.RelatedMaps);
            Assert.Equal(new[] { "None", "None", "None", "EndlessForest1" }, two.RelatedMaps);
            // 1296 tiles is 36 by 36 across the 1800 square.
            Assert.Equal(1296, one.AllTiles.Count);
            var water = one.AllObjectTiles.Where(t => t.onWalk == ObjectTile.OnWalk.Water).ToList();
            Assert.Equal(16, water.Count); // the pond's tiles
            Assert.All(water, t => Assert.True(new Rectangle(1350, 1000, 200, 200).Contains(t.Rect)));
            Assert.Equal(139 + 16, one.AllObjectTiles.Count);
            Assert.Single(one.AllObjectTiles, t => t.onWalk == ObjectTile.OnWalk.Slow);
            Assert.Contains(one.AllObjectTiles, t => t.onWalk == ObjectTile.OnWalk.Circle && t.Position == new Vector2(900, 1200) && t.Radie == 25);

            // The door's copy of the house lies at (920, 650) in world space, while the same file
            // loaded alone starts at the origin. Its one ally is the shop keeper.
            var door = Assert.IsType<EnterTile>(Assert.Single(one.AllObjectTiles, t => t.onWalk == ObjectTile.OnWalk.Enter));
            Assert.Equal(new Rectangle(1080, 850, 121, 170), door.EnterRect);
            Assert.Equal("HouseShop", door.map.MapName);
            Assert.Equal(new Rectangle(920, 650, 400, 350), door.map.MapRect);
            var keeper = Assert.IsType<ShopKeeper>(Assert.Single(door.map.AllAllies));
            Assert.Equal(new Vector2(1120, 750), keeper.Position);
            Assert.Equal(new Rectangle(0, 0, 400, 350), house.MapRect);
            Assert.Empty(house.AllEnemySpawns);

            Assert.Equal(1500, one.RespawnTime);
            Assert.Equal(1200, two.RespawnTime);
            // The chances rise, and the last one equals TotalEnemySpawnRange.
            Assert.Equal(new[] { 30, 60, 75, 90, 100 }, one.AllEnemySpawns.Select(s => s.EncounterChance));
            Assert.Equal(100, one.TotalEnemySpawnRange);
            // every name in the tables makes its own kind, not a bare Enemy
            Assert.All(one.AllEnemySpawns.Concat(two.AllEnemySpawns), s => Assert.NotEqual(typeof(Enemy), s.enemy.GetType()));
        }

        [Fact]
        public void TheWorldIsDrawnAroundTheHeroAndFollowsHimWaterMakesHimSwimATreeBlocksAndTheBushSlows()
        {
            GameOn g = World.Start();
            Hero hero = g.PlayerHero1;
            Action still = () => World.Frame(g, input);
            try
            {
                still();
                // Two maps are loaded side by side: EndlessForest1 at x 0 and its east neighbour
                // at x 1800.
                Assert.Equal(new[] { 0, 1800 }, GameOn.map.AllMaps.Select(m => m.MapRect.X)); // EndlessForest1, 2
                Rectangle view = Play.Field<Rectangle>(g, "OffsetRect");
                Assert.True(view.Contains(hero.Position.ToPoint()));
                Assert.InRange(GameOn.map.AllScreenTiles.Count, 200, 400);
                Assert.All(GameOn.map.AllScreenTiles, t => Assert.True(view.Intersects(t.Rect)));

                // the bush: half the step while in it
                float Step(Keys k) { Vector2 p = hero.Position; World.Frame(g, input, k); return Vector2.Distance(p, hero.Position); }
                // free is measured after twenty steps south, before the bush is reached. One more
                // step after he first touches the bush puts the measured step wholly inside it.
                for (int i = 0; i < 20; i++) Step(Keys.S);
                float free = Step(Keys.S);
                Assert.True(World.Until(() => hero.Rect.Intersects(new Rectangle(1090, 1420, 60, 60)), () => Step(Keys.S)));
                Step(Keys.S);
                Assert.InRange(Step(Keys.S), free * 0.4f, free * 0.6f);

                // the camera follows him south
                Assert.True(World.Until(() => Vector2.Distance(Play.Field<Vector2>(g, "DrawOffset"), hero.Position) < 1, still));
                // By this point the camera's DrawOffset is within 1 px of the hero. The bush is
                // among the on-screen object tiles, and after drawing the door is not.
                Assert.Contains(GameOn.map.AllScreenObjectTiles, t => t.onWalk == ObjectTile.OnWalk.Slow);
                World.Draw(game, g);
                Assert.DoesNotContain(GameOn.map.AllScreenObjectTiles, t => t.onWalk == ObjectTile.OnWalk.Enter);

                // north to y 1200, then west into the tree (900,1200) radius 25: he never comes nearer than 20 + 25
                Assert.True(World.Until(() => hero.Position.Y <= 1200, () => Step(Keys.W)));
                float nearest = 1000;
                // 160 steps west keep the least distance to the tree's centre. The range 44.5 to
                // 46 brackets 20 + 25 = 45.
                for (int i = 0; i < 160; i++) { Step(Keys.A); nearest = Math.Min(nearest, Vector2.Distance(hero.Position, new Vector2(900, 1200))); }
                Assert.InRange(nearest, 44.5f, 46f);

                // north to y 1100, then east into the pond: he swims, at half speed, and climbs out west
                Assert.True(World.Until(() => hero.Position.Y <= 1100, () => Step(Keys.W)));
                Assert.True(World.Until(() => hero.CurrentState == Character.State.Swimming, () => Step(Keys.D)));
                Assert.True(hero.Rect.Intersects(new Rectangle(1350, 1000, 200, 200)));
                // Three more steps put him well into the water before the swimming step is
                // compared with free.
                for (int i = 0; i < 3; i++) Step(Keys.D);
                Assert.InRange(Step(Keys.D), free * 0.4f, free * 0.6f);
                Assert.True(World.Until(() => hero.CurrentState == Character.State.Nothing, () => Step(Keys.A)));
                Assert.False(hero.Rect.Intersects(new Rectangle(1350, 1000, 200, 200)));
            }
            finally { g.Exit(); }
        }

        [Fact]
        public void StoryEnemiesComeFromTheMapsTableAndOverTheEastEdgeTheNeighboursOwnAndASaveThereLoadsThere()
        {
            var hero = new Adventurer();
            hero.StartNewCharacter();
            // He starts 40 px inside the east edge at 1800, with the spawner running.
            hero.Position = new Vector2(1760, 1250);
            GameOn g = World.Start(hero, spawner: true);
            var enemies = World.Enemies(g);
            var own = new[] { typeof(Wolf), typeof(PhanthomKnight), typeof(ElementSpirit) };
            try
            {
                Assert.True(World.Until(() => enemies.Count > 0));
                // Enemy.RespawnTime is static and matches the current map: 1500 for EndlessForest1
                // here, 1200 once EndlessForest2 is current.
                Assert.Equal(1500, Enemy.RespawnTime);

                // Each frame clears the enemies first, then walks east until he is 30 px past the
                // edge. One more frame makes the neighbour the first map.
                Assert.True(World.Until(() => hero.Position.X > 1830, () => { World.Clear(g); World.Frame(g, input, Keys.D); }));
                World.Frame(g, input);
                Assert.Equal("EndlessForest2", GameOn.map.AllMaps[0].MapName);
                // World coordinates stay put across the switch: EndlessForest2 keeps x 1800.
                Assert.Equal(new[] { 1800, 0 }, GameOn.map.AllMaps.Select(m => m.MapRect.X)); // and EndlessForest1 west

                World.Clear(g);
                // The spawn is awaited for up to 5 s and must be one of EndlessForest2's own
                // kinds.
                Assert.True(World.Until(() => enemies.Count > 0, null, 5000));
                Assert.Contains(enemies[0].GetType(), own);
                Assert.Equal(1200, Enemy.RespawnTime);

                DataHandler.CheckIfSaveExist(8);
                DataHandler.SaveHeroSameThread(hero, 8);
                Vector2 at = hero.Position;
                g.Exit();

                g = World.Start(DataHandler.LoadHero(8));
                Assert.Equal("EndlessForest2", g.PlayerHero1.MapName);
                // The save keeps the position relative to the current map, so a hero at world x
                // 1835 loads at x 35. The loaded game then puts EndlessForest2 at the origin and
                // EndlessForest1 at -1800.
                Assert.Equal(at - new Vector2(1800, 0), g.PlayerHero1.Position);
                World.Frame(g, input);
                Assert.Equal("EndlessForest2", GameOn.map.AllMaps[0].MapName);
                Assert.Equal(new[] { 0, -1800 }, GameOn.map.AllMaps.Select(m => m.MapRect.X));
                // Walking west past x -30 brings EndlessForest1 back as the first map after one
                // more frame.
                Assert.True(World.Until(() => g.PlayerHero1.Position.X < -30, () => World.Frame(g, input, Keys.A)));
                World.Frame(g, input);
                Assert.Equal("EndlessForest1", GameOn.map.AllMaps[0].MapName);
            }
            finally
            {
                // g is the game started last, so once the saved hero has been loaded, that is the
                // game exited here.
                g.Exit();
                Directory.Delete("Content/Saves/Character8", true);
            }
        }

        [Fact]
        public void WalkingIntoTheDoorEntersTheHouseWhereSpaceOpensTheShopkeepersDialogAndTradeAndTheDoorLeadsOut()
        {
            GameOn g = World.Start();
            Hero hero = g.PlayerHero1;
            try
            {
                // Walking north from the start reaches the door. Once inside, the exit is the
                // door's own rectangle and the shop keeper is the only ally.
                Assert.True(World.Until(() => GameOn.map.InsideMap != null, () => World.Frame(g, input, Keys.W)));
                Assert.Equal("HouseShop", GameOn.map.InsideMap.MapName);
                Assert.Equal(new Rectangle(1080, 850, 121, 170), GameOn.map.ExitRect);
                var keeper = Assert.IsType<ShopKeeper>(Assert.Single(GameOn.map.AllAllies));

                // outside enemies are left alone
                Enemy zombie = World.Put(g, "Zombie", new Vector2(200, 60));
                Vector2 zombieAt = zombie.Position;
                // The zombie stands 200 px east and 60 px south, outside the house. Up to 100
                // frames north bring the hero within 60 px of the keeper, while the zombie must
                // stay still and without a target.
                for (int i = 0; i < 100 && Vector2.Distance(hero.Position, keeper.Position) > 60; i++) World.Frame(g, input, Keys.W);
                Assert.Equal(zombieAt, zombie.Position);
                Assert.Null(zombie.Target);
                Assert.InRange(Vector2.Distance(hero.Position, keeper.Position), 0, 100);
                // The house spans y 650 to 1000, so this keeps the hero at least 20 px inside its
                // bottom edge.
                Assert.True(hero.Position.Y < 1000 - 20);

                Action frame = () => World.Frame(g, input);
                // A space press is one frame with Space down and one with it up. The first opens
                // the dialog; later presses go in pairs, at most ten, until the trade screen
                // opens.
                Action space = () => { World.Frame(g, input, Keys.Space); World.Frame(g, input); };
                space();
                Assert.Equal(GameOn.GameState.Dialog, g.State);
                World.Draw(game, g);
                space(); // the whole page at once
                Assert.Equal(GameOn.GameState.Dialog, g.State);
                for (int i = 0; i < 10 && g.State == GameOn.GameState.Dialog; i++) { space(); space(); }
                Assert.Equal(GameOn.GameState.StatusScreen, g.State);
                Assert.Equal(StatusScreen.Mode.Trade, hero.Info.statusScreen.mode);
                Assert.NotNull(hero.Info.statusScreen.OtherInventory);
                World.Draw(game, g);

                // Tab is sent once the screen has left its Intro state, and the return to Game is
                // polled over further frames.
                Assert.True(World.Until(() => hero.Info.statusScreen.State != StatusScreen.GameState.Intro, frame));
                World.Frame(g, input, Keys.Tab);
                Assert.True(World.Until(() => g.State == GameOn.GameState.Game, frame));

                // Walking south through the door leaves the house: the exit rectangle and allies
                // are cleared and the hero is back below y 1000. Five frames later the zombie has
                // moved again.
                Assert.True(World.Until(() => GameOn.map.InsideMap == null, () => World.Frame(g, input, Keys.S)));
                Assert.Equal(Rectangle.Empty, GameOn.map.ExitRect);
                Assert.Empty(GameOn.map.AllAllies);
                Assert.True(hero.Position.Y > 1000);
                for (int i = 0; i < 5; i++) World.Frame(g, input);
                Assert.NotEqual(zombieAt, zombie.Position);
            }
            finally { g.Exit(); }
        }
    }
}
