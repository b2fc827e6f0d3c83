/*
 * xUnit tests that drive a real game session frame by frame with scripted mouse and keyboard
 * input. They cover melee, bow and spell fights, blocking, enemy behaviour, death in story mode,
 * the reach-and-arc check and enemy spawning. Each test builds a fresh hero in Start, places
 * enemies with World.Put and steps frames until a condition holds; Dispose exits the session. The
 * expected numbers follow the damage rule the tests assume: attack times 2 divided by armour plus
 * 3.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using MeltaTix;
using Xunit;

namespace ElvesOfLorien.Tests
{
    [Collection("Game")]
    public class FightTests : IDisposable
    {
        readonly GameFixture fixture;
        readonly PlayerInput input = new PlayerInput();
        GameOn g;
        Hero hero;
        public FightTests(GameFixture fixture) { this.fixture = fixture; }
        public void Dispose() { if (g != null) g.Exit(); }

        // A new hero without critical hits and energy regeneration, facing east (the mouse).
        void Start(Action<Hero> equip = null)
        {
            hero = new Adventurer();
            hero.StartNewCharacter();
            if (equip != null) equip(hero);
            g = World.Start(hero);
            // Set only after World.Start. The exact energy checks of 40 minus the cost depend on
            // there being no regeneration.
            hero.CriticalChance = -1;
            hero.EPReg = 0;
            // Ten idle frames pass before a test acts.
            for (int i = 0; i < 10; i++) World.Frame(g, input);
        }

        /// <summary>
        /// Steps frames with the given keys held until done is true, and fails the test if
        /// World.Until gives up first.
        /// </summary>
        void Until(Func<bool> done, params Keys[] keys) { Assert.True(World.Until(done, () => World.Frame(g, input, keys))); }

        // Left Shift held, a click, then released until the spell is spent and the hero is ready again.
        void Cast(bool right)
        {
            World.Frame(g, input, Keys.LeftShift);
            // The two bools are left and right: a left click casts the spell in slot 0 and a right
            // click the spell in slot 1, as the slot choices in these tests show.
            World.Frame(g, input, !right, right, Keys.LeftShift);
            Assert.Equal(Character.State.SpellCast, hero.CurrentState);
            Until(() => hero.CurrentState == Character.State.Nothing);
        }

        [Fact]
        public void AMeleeStrikeHurtsTheEnemyInReachAndArcThroughItsArmourNotTheOneBehindAndCostsEnergy()
        {
            Start();
            // Both zombies are 40 pixels away, one east in the hero's facing direction and one
            // west behind him.
            Enemy front = World.Put(g, "Zombie", new Vector2(40, 0)), behind = World.Put(g, "Zombie", new Vector2(-40, 0));
            World.Frame(g, input, true, false);
            Assert.Equal(Character.State.Charge, hero.CurrentState);
            Until(() => front.HP < 10);

            // 10 - 5 * 1.5 * 2 / 7 is about 7.857.
            Assert.Equal(10 - (3 + 2) * 1.5f * 2 / (4 + 3), front.HP, 3); // (melee + stick) * 1.5 against armour 4
            Assert.Equal(10, behind.HP);
            Assert.Equal(hero, front.Target);
            // One strike costs 3 / 3.6, about 0.833, leaving about 39.167.
            Assert.Equal(40 - 3 / 3.6f, hero.EP, 3);
        }

        [Fact]
        public void ABowIsNotDrawnWithoutArrowsAndAShotSpendsOneThatHurtsTheEnemyItReaches()
        {
            Start(h => h.Info.EquiptedWeapon[1].weapon = new BowWood());
            var shots = Play.Field<List<Shot>>(g, "AllShots");
            Enemy zombie = World.Put(g, "Zombie", new Vector2(150, 0));
            hero.Arrows = 0;
            // With no arrows, a right click for the bow in slot 1 leaves the hero idle.
            World.Frame(g, input, false, true);
            World.Frame(g, input);
            Assert.Equal(Character.State.Nothing, hero.CurrentState);

            hero.Arrows = 50;
            World.Frame(g, input, false, true);
            Assert.Equal(Character.State.Charge, hero.CurrentState);
            World.Frame(g, input);
            // The arrow is spent when it is shot, and a single Arrow is then in flight.
            Until(() => hero.Arrows == 49);
            Assert.IsType<Arrow>(Assert.Single(shots));
            Until(() => zombie.HP < 10);

            // Bow 5 plus melee 3: 10 - 8 * 1.5 * 2 / 7 is about 6.571.
            Assert.Equal(10 - (3 + 5) * 1.5f * 2 / (4 + 3), zombie.HP, 3);
            Assert.Equal(1, zombie.Arrows); // dropped when it dies
            World.Frame(g, input);
            // The arrow leaves the shots list one frame after it hits.
            Assert.Empty(shots);
            Assert.Equal(40 - 3 / 3.6f, hero.EP, 3);
        }

        [Fact]
        public void AFireballIsPaidFromEnergyAndItsExplosionHurtsTheEnemyItHits()
        {
            Start(h => h.Info.EquiptedSpells[0].spell = new SpellFireBall());
            Enemy zombie = World.Put(g, "Zombie", new Vector2(120, 0));
            hero.EP = 2;
            World.Frame(g, input, Keys.LeftShift);
            World.Frame(g, input, true, false, Keys.LeftShift);
            Assert.Equal(Character.State.SpellCharge, hero.CurrentState); // 2.5 * 3 / 3.6 is more
            // Releasing without enough energy returns the hero to Nothing without casting.
            World.Frame(g, input);
            Assert.Equal(Character.State.Nothing, hero.CurrentState);

            hero.EP = 40;
            Cast(false);
            // The cost of 2.5 * 3 / 3.6, about 2.083, leaves about 37.917.
            Assert.Equal(40 - 2.5f * 3 / 3.6f, hero.EP, 3);
            Until(() => zombie.HP < 10);
            // 10 - 18 / 6 = 7.
            Assert.Equal(10 - 9 * 2 / (3 + 3f), zombie.HP, 3); // magic 3 * 3 against magic armour 3
        }

        [Fact]
        public void CureHealsTheCasterAndTheMagicShieldTakesDamageUntilItBreaks()
        {
            Start(h => { h.Info.EquiptedSpells[0].spell = new SpellMagicShield(); h.Info.EquiptedSpells[1].spell = new SpellCure(); });
            hero.HP = 20;
            Cast(true);
            Until(() => hero.HP > 20);
            Assert.Equal(26, hero.HP, 3); // 2 * magic 3
            // Cure costs 4 * 3 / 3.6, about 3.333.
            Assert.Equal(40 - 4 * 3 / 3.6f, hero.EP, 3);

            Cast(false);
            var shield = Assert.IsType<MagicShieldBuff>(Assert.Single(hero.AllBuffs));
            Assert.Equal(15, shield.Duration); // 5 * magic 3
            // The shield absorbs damage from its Duration first: 10 damage leaves 5 of 15 and no
            // loss of HP.
            hero.DamageCharacter(10, 0, 0);
            Assert.Equal(26, hero.HP, 3);
            Assert.Equal(5, shield.Duration);
            hero.DamageCharacter(11, 0, 0); // 5 taken, 6 go through the armour 3
            // 26 - 12 / 6 = 24.
            Assert.Equal(26 - 6 * 2 / (3 + 3f), hero.HP, 3);
            Assert.True(World.Until(() => hero.AllBuffs.Count == 0));
        }

        [Fact]
        public void AnAnimationThatDoesNotLoopStaysOnItsLastFrameAndAnEndedBuffStopsAnimating()
        {
            // Frame 3 of a two-frame animation that does not loop is drawn from its last frame.
            var once = new AnimatedObject { Pic = 2, Width = 10, Height = 10, Frame = 3 };
            once.UpdateDrawRectangle();
            Assert.Equal(new Rectangle(10, 10, 10, 10), once.DrawRectangle);

            var buff = new Buff { Gfx = Storage.TexMagicShield, Pic = 2, AnimationSpeed = 5, buffType = Buff.BuffType.EOT };
            buff.LoadGraphics();
            System.Threading.Thread.Sleep(50); // its thread sleeps between frames
            buff.End();
            // End must stop the animation thread within a second.
            Assert.True(buff.PlayAnimation.Join(1000));
        }

        [Fact]
        public void AnEnemyInReachStrikesTheHeroThroughHisArmourButNotWhileHeBlocksFacingIt()
        {
            Start(h => h.Info.EquiptedArmor[1].armor = new ArmorLeather());
            Enemy zombie = World.Put(g, "Zombie", new Vector2(30, 0));
            zombie.CriticalChance = -1;
            Until(() => hero.HP < 40);
            Assert.Equal(hero, zombie.Target);
            // 40 - 20 / 12 is about 38.333.
            Assert.Equal(40 - 10 * 2 / (3 + 6 + 3f), hero.HP, 3); // zombie 10 against 3 + leather 6

            float hp = hero.HP;
            // Space held with the zombie in front puts the hero into Block.
            World.Frame(g, input, Keys.Space);
            Assert.Equal(Character.State.Block, hero.CurrentState);
            // a blocked strike slows the zombie's attack (10) to half
            Until(() => zombie.AnimationSpeed == 5, Keys.Space);
            // No HP is lost while the hero blocks.
            Assert.Equal(hp, hero.HP);
        }

        [Fact]
        public void EveryKindTheSpawnerMakesSeesTheHeroTurnsToHimAndHurtsHim()
        {
            Start();
            var shots = Play.Field<List<Shot>>(g, "AllShots");
            try
            {
                // Very high HP so that five enemies cannot kill the hero during the long run.
                hero.HP = hero.HPMax = 10000;
                string[] kinds = { "Zombie", "BlueSlime", "ElementalSpirit", "PhanthomKnight", "Wolf" };
                // Five enemies on a circle of radius 120, spaced 1.25 radians apart.
                var all = kinds.Select((k, i) => World.Put(g, k, 120 * new Vector2((float)Math.Cos(i * 1.25), (float)Math.Sin(i * 1.25)))).ToList();
                // Turned half a radian away, so the final angle check proves that they turned back
                // toward the hero.
                foreach (var e in all) e.Angle += 0.5f;
                World.Frame(g, input);
                Assert.All(all, e => Assert.Equal(hero, e.Target));
                bool missile = false;
                var nearest = all.Select(e => 120f).ToArray();
                // The condition is never true, so frames run for World.Until's full limit of 2500.
                // Each frame records whether a MagicMissile appeared and how close each enemy
                // came.
                World.Until(() => false, () =>
                {
                    World.Frame(g, input);
                    missile |= shots.Any(s => s is MagicMissile);
                    for (int i = 0; i < 5; i++) nearest[i] = Math.Min(nearest[i], Vector2.Distance(all[i].Position, hero.Position));
                }, 2500);
                // Draws one frame so that rendering with all five kinds present is exercised too.
                World.Draw(fixture.Game, g);
                Assert.True(missile); // the spirit's
                Assert.True(hero.HP < 10000);
                Assert.All(new[] { 0, 1, 3 }, i => Assert.True(nearest[i] < 60)); // the zombie, slime and knight come to strike
                // Each enemy must end facing the hero within 0.1 radian; the angle is wrapped so
                // that a difference near a full turn still counts as small.
                Assert.All(all, e => Assert.True(Math.Abs(MeltaTix.Object.WrapAngle(e.Angle - (float)Math.Atan2(hero.Position.Y - e.Position.Y, hero.Position.X - e.Position.X))) < 0.1f));
            }
            finally { g.Exit(); }
        }

        [Fact]
        public void InStoryTheHerosDeathFadesHimOutSaysYouDiedAndSavesHimWithHalfHealth()
        {
            MainGame m = fixture.Game;
            // Private MainGame members reached by reflection: the running session, its message box
            // and the death check.
            FieldInfo on = typeof(MainGame).GetField("gameOn", BindingFlags.NonPublic | BindingFlags.Instance);
            FieldInfo box = typeof(MainGame).GetField("Checkbox", BindingFlags.NonPublic | BindingFlags.Instance);
            MethodInfo dead = typeof(MainGame).GetMethod("CheckIfDead", BindingFlags.NonPublic | BindingFlags.Instance);
            Start();
            // Slot 9 keeps this save separate; its folder is deleted in finally.
            g.SaveSlot = 9;
            DataHandler.CheckIfSaveExist(9);
            on.SetValue(m, g);
            try
            {
                hero.HP = 1;
                World.Put(g, "Zombie", new Vector2(30, 0));
                Until(() => !hero.IsAlive);
                // Each frame also calls CheckIfDead, until the death message box appears or the
                // limit of 7000 runs out.
                Assert.True(World.Until(() => box.GetValue(m) != null, () => { World.Frame(g, input); dead.Invoke(m, null); }, 7000));
                Assert.Contains("You died!", ((CheckBox)box.GetValue(m)).text);
                // Half of the starting 40.
                Assert.Equal(20, hero.HP);
                Hero saved = null;
                // Loading is retried until LoadHero stops throwing.
                Assert.True(World.Until(() => { try { saved = DataHandler.LoadHero(9); return true; } catch (Exception) { return false; } }));
                Assert.Equal(20, saved.HP);
            }
            finally
            {
                // Clears the session and the box from the shared MainGame so that later tests
                // start without them.
                on.SetValue(m, null);
                box.SetValue(m, null);
                // Deletion is retried for as long as it raises IOException.
                World.Until(() => { try { Directory.Delete("Content/Saves/Character9", true); return true; } catch (IOException) { return false; } });
            }
        }

        [Fact]
        public void CheckDistanceAndAngleNeedsBothReachAndArcAlsoAcrossTheHalfTurn()
        {
            var c = new Character { Position = new Vector2(100, 100), Angle = 0 };
            // Facing angle 0 from (100,100), the point (130,120) is about 36 away and about 0.59
            // rad off, which is inside both the reach of 40 and the π/4 arc.
            Assert.True(Character.CheckDistanceAndAngle(c, new Vector2(130, 120), 40, MathHelper.PiOver4));
            // 50 away, so out of reach.
            Assert.False(Character.CheckDistanceAndAngle(c, new Vector2(150, 100), 40, MathHelper.PiOver4));
            // 30 away but π/2 off, outside the arc.
            Assert.False(Character.CheckDistanceAndAngle(c, new Vector2(100, 130), 40, MathHelper.PiOver4));
            // In reach but directly behind.
            Assert.False(Character.CheckDistanceAndAngle(c, new Vector2(70, 100), 40, MathHelper.PiOver4));
            c.Angle = 3.1f;
            // Facing 3.1, the point (70,99) lies at about -3.108, across the ±π seam; wrapped, the
            // two angles are only about 0.075 apart.
            Assert.True(Character.CheckDistanceAndAngle(c, new Vector2(70, 99), 40, MathHelper.PiOver4));
            // (100,130) is at π/2, about 1.53 rad from 3.1, so it passes once π/2 is given as the
            // extra argument.
            Assert.True(Character.CheckDistanceAndAngle(c, new Vector2(100, 130), 40, MathHelper.PiOver4, MathHelper.PiOver2));
        }

        [Fact]
        public void SpawnByPointsStartsWithZombiesComesFasterWithScoreAndByTableDrawsOnlyItsKinds()
        {
            int respawn = Enemy.RespawnTime;
            Assert.All(Enumerable.Range(0, 20), i => Assert.IsType<Zombie>(Enemy.Spawn(1)));
            // 2000000 / 2001 truncates to 999, so the expected time is 1006.
            Assert.Equal(2000000 / 2001 + 7, Enemy.RespawnTime);
            Assert.IsNotType<Zombie>(Enemy.Spawn(2000000000));
            // A huge score brings the respawn time down to 7.
            Assert.Equal(7, Enemy.RespawnTime);

            var table = new List<EnemySpawn> { new EnemySpawn { enemyName = "MeltaTix.Wolf", EncounterChance = 40 }, new EnemySpawn { enemyName = "MeltaTix.BlueSlime", EncounterChance = 100 } };
            var drawn = Enumerable.Range(0, 200).Select(i => Enemy.Spawn(table, 100).GetType()).ToList();
            // Only the two kinds in the table are ever drawn.
            Assert.Equal(new[] { typeof(BlueSlime), typeof(Wolf) }, drawn.Distinct().OrderBy(t => t.Name));
            Assert.InRange(drawn.Count(t => t == typeof(Wolf)), 40, 120);
            // RespawnTime is static and changed by Spawn, so it is restored for the other tests.
            Enemy.RespawnTime = respawn;
        }
    }
}
