// The rules the jobs rest on, in process: CSVReader's cell types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// xUnit runs classes in the same collection one at a time. These tests need that because they
    /// drive the engine's static state inside this process.
    /// </summary>
    [Collection("engine")]
    public class RuleTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder for the files
        /// it writes.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "rules-" + Guid.NewGuid().ToString("N"));
        public RuleTests() { Directory.CreateDirectory(dir); }
        /// <summary>
        /// Pointing Resources.Folder back at the build output's Resources folder lets later tests
        /// in the collection read the real data files again.
        /// </summary>
        public void Dispose() { Resources.Folder = Path.Combine(AppContext.BaseDirectory, "Resources"); }

        [Fact]
        public void CsvReaderTypesIntegersNumbersAndBlanks()
        {
            // The header is followed by one row ending in "\r\n" and then two bare "\n" lines.
            // Assert.Single requires the blank lines to yield no rows, and the mixed line ends
            // must parse alike.
            File.WriteAllText(Path.Combine(dir, "t.csv"), "A,B,C,D\r\n7,1.5,,x\n\n");
            Resources.Folder = dir;
            List<Dictionary<string, object>> rows = CSVReader.Read("t");
            Assert.Single(rows);
            Assert.Equal(7, (int)rows[0]["A"]);
            Assert.Equal(1.5f, (float)rows[0]["B"]);
            Assert.Equal("", rows[0]["C"]);
            Assert.Equal("x", rows[0]["D"]);
            Assert.Empty(CSVReader.Read("missing"));
        }
    }
}

namespace Tests
{
    [Collection("engine")]
    public class PathAndDialogueRuleTests
    {
        // A grid from rows of text, top row first: '#' a wall, '.' free.
        static MyPathNode[,] Grid(params string[] rows)
        {
            // The width comes from the first row and the array is indexed [x, y]. No later row may
            // be shorter than the first, or rows[y][x] throws.
            var grid = new MyPathNode[rows[0].Length, rows.Length];
            for (int y = 0; y < rows.Length; y++)
                for (int x = 0; x < rows[0].Length; x++)
                    grid[x, y] = new MyPathNode { X = x, Y = y, IsWall = rows[y][x] == '#' };
            return grid;
        }

        [Fact]
        public void SolverFindsPathAroundWallsStartFirstOrNull()
        {
            // Walls stand at x 1 on rows 0 and 1, and at x 3 on rows 1 and 2. The way from 0,0 to
            // 4,0 must therefore pass under the first wall and over the second.
            var grid = Grid(
                ".#...",
                ".#.#.",
                "...#.");
            var path = new PlayerAStar.MySolver<MyPathNode, object>(grid).Search(new Vector2(0, 0), new Vector2(4, 0), null);
            Assert.NotNull(path);
            // One route of the expected length is 0,0 0,1 0,2 1,2 2,2 2,1 2,0 3,0 4,0, stepping
            // only between side-by-side cells.
            var cells = path.Select(n => n.X + "," + n.Y).ToList();
            Assert.Equal("0,0", cells.First());
            Assert.Equal("4,0", cells.Last());
            Assert.DoesNotContain(path, n => n.IsWall);
            Assert.Equal(9, cells.Count);   // down, across under the first wall, up and over
            var cut = Grid("..#..", "..#..");
            // Column 2 is a wall on both rows and splits the grid in two, so the solver must
            // return null rather than a partial path.
            Assert.Null(new EnemyAStar.MySolver<MyPathNode, object>(cut).Search(new Vector2(0, 0), new Vector2(4, 1), null));
        }

        [Fact]
        public void DialogueRaisesStartChangesEventsThenEndOnce()
        {
            Engine.Reset();
            var d = new GameObject("d").AddComponent<Dialogue>();
            d.dialogues.Add(new DialogueModel { name = "Leo", message = "a" });
            d.dialogues.Add(new DialogueModel { name = "Lucy", message = "b", event_key = "ShakeScreen" });
            var log = new List<string>();
            d.OnStart += () => log.Add("start");
            d.OnDialogueChanged += m => log.Add(m.name);
            d.OnEvent += e => log.Add(e);
            d.OnEnd += () => log.Add("end");
            // Four calls are made against two lines, yet the expected log holds a single "end".
            // Stepping past the end again must therefore add nothing, and the event key comes
            // right after the name of the line that carries it.
            d.Play(); d.Next(); d.Next(); d.Next();
            Assert.Equal(new[] { "start", "Leo", "Lucy", "ShakeScreen", "end" }, log);
            Engine.Reset();
        }
    }
}

namespace Tests
{
    [Collection("engine")]
    public class AdRuleTests
    {
        [Theory]
        [InlineData(UnityEngine.Advertisements.ShowResult.Skipped, false)]
        [InlineData(UnityEngine.Advertisements.ShowResult.Failed, false)]
        [InlineData(UnityEngine.Advertisements.ShowResult.Finished, true)]
        public void FreeCoinIsGrantedOnlyWhenTheAdFinished(UnityEngine.Advertisements.ShowResult result, bool granted)
        {
            // LoadHere builds Stage_8 in this process with its output discarded; the 60 steps come
            // before the start press, as in StartWave.
            StageTests.AtStage(8).LoadHere("Stage_8", _ => { });
            for (int i = 0; i < 60; i++) Engine.Step();
            UnityEngine.Object.FindObjectOfType<TextGateCounter>().setZeroToStart();
            for (int i = 0; i < 30 * 60; i++) Engine.Step();     // the knights fall: the defeat panel
            // The result is queued before getFeeCoin, the call that starts the ad in this run.
            UnityEngine.Advertisements.Advertisement.NextResult = result;
            UnityEngine.Object.FindObjectOfType<GameManager>().getFeeCoin();
            for (int i = 0; i < 30 * 70; i++) Engine.Step();
            // A grant is judged by the saved coin reaching 800, the low end of the stage 8
            // free-coin band checked in RewardTests. This relies on the stage not earning that
            // much on its own before the defeat.
            Assert.Equal(granted, ES2.Load<int>("_currentCoin") >= 800);
            // LoadHere had replaced the output with a discard, so it is set back to the console
            // before the reset.
            Engine.Output = Console.WriteLine;
            Engine.Reset();
        }
    }
}

namespace Tests
{
    [Collection("engine")]
    public class StageRuleTests
    {
        [Fact]
        public void CsvParsingFillsTheWallMapFromTheStageMap()
        {
            Engine.Reset();
            var g = new GameObject("GameManager");
            g.SetActive(false);
            var game = g.AddComponent<GameManager>();
            game.gridWidth = 12; game.gridHeight = 10;
            Assert.True(g.AddComponent<CSVParsing>().readMapData(1));
            string[] rows = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "map_1.csv"));
            // wallMap is indexed [row, column]: wallMap[r, c] must equal field c of line r of
            // map_1.csv, over the 10 rows and 12 columns set above.
            for (int r = 0; r < 10; r++)
                for (int c = 0; c < 12; c++)
                    Assert.Equal(int.Parse(rows[r].Split(',')[c]), game.wallMap[r, c]);
            Engine.Reset();
        }

        // The rate-us pop-up's answer: RATED and DECLINED stop it for good (RATED opens the store), REMIND does not.
        [Theory]
        [InlineData(AndroidDialogResult.RATED, true, true)]
        [InlineData(AndroidDialogResult.DECLINED, true, false)]
        public void RateUsAnswerIsHandled(AndroidDialogResult answer, bool reviewed, bool store)
        {
            var lines = new List<string>();
            AndroidRateUsPopUp.NextResult = answer;
            // The save marks stage 8 as reached and no review given. NextResult is set before
            // loading, so the pop-up raised during the 10 steps gets that answer.
            Host.Saved("_normalStage=int:8", "_reviewState=bool:false").LoadHere("WorldMap", lines.Add);
            for (int i = 0; i < 10; i++) Engine.Step();
            Assert.Contains(lines, l => l.StartsWith("popup Rate Us"));
            Assert.Equal(reviewed, ES2.Load<bool>("_reviewState"));
            // Opening the store shows up as an output line starting with "url ", so only the RATED
            // case may print one.
            Assert.Equal(store, lines.Any(l => l.StartsWith("url ")));
            Engine.Output = Console.WriteLine;
            Engine.Reset();
        }

        /// <summary>
        /// Loads the stage with its entry number and any extra keys, waits 60 steps and starts the
        /// wave. It then steps until at least two monsters exist or 600 steps pass; with fewer than
        /// two, a caller's monsters[1] throws.
        /// </summary>
        static EnemyAStar[] StartWave(int stage, params string[] keys)
        {
            Host.Saved(new[] { "_enterLevelNum=int:" + stage }.Concat(keys).ToArray()).LoadHere("Stage_" + stage, _ => { });
            for (int i = 0; i < 60; i++) Engine.Step();
            UnityEngine.Object.FindObjectOfType<TextGateCounter>().setZeroToStart();
            EnemyAStar[] monsters = { };
            for (int i = 0; i < 600 && monsters.Length < 2; i++) { Engine.Step(); monsters = UnityEngine.Object.FindObjectsOfType<EnemyAStar>(); }
            return monsters;
        }

        // Two trap hits in one frame kill a monster once; a critical hit leaves a monster without
        // knockback unmoved and unstunned, as a normal hit does.
        [Fact]
        public void AMonsterDiesOnceAndACriticalHonoursNoKnockBack()
        {
            EnemyAStar[] monsters = StartWave(1);
            var game = UnityEngine.Object.FindObjectOfType<GameManager>();
            int count = game.totalMonsterCount;
            // No step runs between the two calls, so both lethal hits land in one frame and the
            // count must fall by exactly one.
            monsters[0].reducePower(100000, game.trapItem, 0, 1);
            monsters[0].reducePower(100000, game.trapItem, 0, 1);
            Assert.Equal(count - 1, game.totalMonsterCount);
            Assert.False(monsters[1].criticalHitState);
            monsters[1].isNoKnockBack = true;
            monsters[1].reducePower(1, GameObject.FindWithTag("player1"), 1000, 2);     // always a critical
            Assert.False(monsters[1].criticalHitState || monsters[1].isStun);
            Engine.Output = Console.WriteLine;
            Engine.Reset();
        }

        // The archer's repeats as the engine holds them: method and rate.
        static List<string> Repeats(MonoBehaviour owner)
        {
            // The engine keeps its scheduled calls in a private static "invokes" field. Each
            // entry's owner, method and rate are read by reflection, and only entries with a
            // positive rate, the repeating ones, are kept.
            var list = (System.Collections.IEnumerable)typeof(Engine).GetField("invokes", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            return list.Cast<object>().Where(i => ReferenceEquals(i.GetType().GetField("owner").GetValue(i), owner) && (float)i.GetType().GetField("rate").GetValue(i) > 0)
                .Select(i => i.GetType().GetField("method").GetValue(i) + " " + ((float)i.GetType().GetField("rate").GetValue(i)).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)).ToList();
        }

        // The archer aims only within its range on the side it faces, and when its fever ends it
        // shoots at its own interval again, with no melee.
        [Fact]
        public void TheArcherAimsWithinRangeAndLeavesFeverOnArrows()
        {
            EnemyAStar[] monsters = StartWave(8, "_player1HitFactor=float:0", "_player2HitFactor=float:0");
            var archer = GameObject.FindWithTag("player2").GetComponent<PlayerAStar>();
            MethodInfo aim = typeof(PlayerAStar).GetMethod("findEnemyInRanageAndArrowShoot", BindingFlags.NonPublic | BindingFlags.Instance);
            Vector3 archerAt = archer.transform.parent.position, monsterAt = monsters[0].transform.parent.position;
            // Lifting every monster by 50 leaves only the monster moved explicitly anywhere near
            // the archer.
            foreach (EnemyAStar m in monsters) m.transform.parent.position += new Vector3(0, 50, 0);
            archer.transform.parent.position = new Vector3(3, 0, 0);
            archer.faceright = true;                                              // the box runs to -x, 10 long
            archer.currentEnemy = null;
            // Seen from x 3, a monster at -10 is 13 away, past the 10-long box, so no target is
            // taken. At -5 it is 8 away and inside the box.
            monsters[0].transform.parent.position = new Vector3(-10, 0, 0);
            aim.Invoke(archer, null);
            Assert.Null(archer.currentEnemy);
            monsters[0].transform.parent.position = new Vector3(-5, 0, 0);
            aim.Invoke(archer, null);
            Assert.Equal(monsters[0].gameObject, archer.currentEnemy);
            archer.CancelInvoke();
            archer.currentEnemy = null;
            archer.transform.parent.position = archerAt;
            monsters[0].transform.parent.position = monsterAt;

            // Steps until the archer has a shotArrow repeat, at most 900 steps, so the fever
            // starts from its normal shooting.
            for (int i = 0; i < 900 && !Repeats(archer).Any(r => r.StartsWith("shotArrow")); i++) Engine.Step();
            archer.activateFever(1, 0.5f);
            Assert.Contains("shotArrow 0.1", Repeats(archer));
            for (int i = 0; i < 20; i++) Engine.Step();
            // Twenty steps later the 0.1 s repeat must be gone, and no attack repeat may have
            // taken its place.
            Assert.DoesNotContain("shotArrow 0.1", Repeats(archer));
            Assert.DoesNotContain(Repeats(archer), r => r.StartsWith("attack"));
            Engine.Output = Console.WriteLine;
            Engine.Reset();
        }

        // A knight leaving a portal whose right-hand cell is a wall heads for the open left side.
        [Fact]
        public void APortalExitsTowardItsOpenSide()
        {
            StageTests.AtStage(9).LoadHere("Stage_9", _ => { });
            for (int i = 0; i < 180; i++) Engine.Step();
            var game = UnityEngine.Object.FindObjectOfType<GameManager>();
            game.grid[8, 7].IsWall = true;                                         // beside the exit portal at 7,7
            game.selectKnight(1);
            // The tap goes to the screen point of the tile object named "7,1", mapped through the
            // main camera.
            Vector3 p = Camera.main.WorldToScreenPoint(GameObject.Find("7,1").transform.position);
            Input.Tap(p.x, p.y);
            for (int i = 0; i < 150; i++) Engine.Step();                          // the walk, the portal and its fade
            var knight = GameObject.FindWithTag("player1").GetComponent<PlayerAStar>();
            // After the portal the knight stands on row 7. Its end cell lies at x 5, left of the
            // portal's column 7 and away from the wall at x 8.
            Assert.Equal(7, knight.currentGridPosition.y);
            Assert.Equal(5, knight.endGridPosition.x);
            Engine.Output = Console.WriteLine;
            Engine.Reset();
        }

        // Stars by the share of knights alive at the clear: a third or less 1, two thirds or less 2, else 3.
        [Theory]
        [InlineData(1, 1)]
        [InlineData(2, 2)]
        [InlineData(3, 3)]
        public void StarsFollowTheKnightsLeft(int alive, int stars)
        {
            StageTests.AtStage(15).LoadHere("Stage_15", _ => { });
            for (int i = 0; i < 30; i++) Engine.Step();
            var game = UnityEngine.Object.FindObjectOfType<GameManager>();
            // Stage 15 starts with three knights, so alive counts of 1, 2 and 3 are a third, two
            // thirds and all of them.
            Assert.Equal(3, game.originKnightSumCount);
            game.knightSumCount = alive;
            // stageClear is private and is invoked by reflection right after the count is forced,
            // so no play is needed.
            typeof(GameManager).GetMethod("stageClear", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(game, null);
            Assert.Equal(stars, ES2.Load<int>("_nstarsStage15"));
            Assert.Equal(16, ES2.Load<int>("_normalStage"));
            Engine.Output = Console.WriteLine;
            Engine.Reset();
        }
    }
}
