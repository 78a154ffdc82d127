// The rules the jobs rest on, in process: CSVReader's cell types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    [Collection("engine")]
    public class RuleTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "rules-" + Guid.NewGuid().ToString("N"));
        public RuleTests() { Directory.CreateDirectory(dir); }
        public void Dispose() { Resources.Folder = Path.Combine(AppContext.BaseDirectory, "Resources"); }

        [Fact]
        public void CsvReaderTypesIntegersNumbersAndBlanks()
        {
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
            var grid = new MyPathNode[rows[0].Length, rows.Length];
            for (int y = 0; y < rows.Length; y++)
                for (int x = 0; x < rows[0].Length; x++)
                    grid[x, y] = new MyPathNode { X = x, Y = y, IsWall = rows[y][x] == '#' };
            return grid;
        }

        [Fact]
        public void SolverFindsPathAroundWallsStartFirstOrNull()
        {
            var grid = Grid(
                ".#...",
                ".#.#.",
                "...#.");
            var path = new PlayerAStar.MySolver<MyPathNode, object>(grid).Search(new Vector2(0, 0), new Vector2(4, 0), null);
            Assert.NotNull(path);
            var cells = path.Select(n => n.X + "," + n.Y).ToList();
            Assert.Equal("0,0", cells.First());
            Assert.Equal("4,0", cells.Last());
            Assert.DoesNotContain(path, n => n.IsWall);
            Assert.Equal(9, cells.Count);   // down, across under the first wall, up and over
            var cut = Grid("..#..", "..#..");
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
            StageTests.AtStage(8).LoadHere("Stage_8", _ => { });
            for (int i = 0; i < 60; i++) Engine.Step();
            UnityEngine.Object.FindObjectOfType<TextGateCounter>().setZeroToStart();
            for (int i = 0; i < 30 * 60; i++) Engine.Step();     // the knights fall: the defeat panel
            UnityEngine.Advertisements.Advertisement.NextResult = result;
            UnityEngine.Object.FindObjectOfType<GameManager>().getFeeCoin();
            for (int i = 0; i < 30 * 70; i++) Engine.Step();
            Assert.Equal(granted, ES2.Load<int>("_currentCoin") >= 800);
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
            Host.Saved("_normalStage=int:8", "_reviewState=bool:false").LoadHere("WorldMap", lines.Add);
            for (int i = 0; i < 10; i++) Engine.Step();
            Assert.Contains(lines, l => l.StartsWith("popup Rate Us"));
            Assert.Equal(reviewed, ES2.Load<bool>("_reviewState"));
            Assert.Equal(store, lines.Any(l => l.StartsWith("url ")));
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
            Assert.Equal(3, game.originKnightSumCount);
            game.knightSumCount = alive;
            typeof(GameManager).GetMethod("stageClear", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(game, null);
            Assert.Equal(stars, ES2.Load<int>("_nstarsStage15"));
            Assert.Equal(16, ES2.Load<int>("_normalStage"));
            Engine.Output = Console.WriteLine;
            Engine.Reset();
        }
    }
}
