// The rules the jobs rest on, in process: CSVReader's cell types, the Easy Save stand-in, and the
// async scene load that holds at 0.9 until activation. One class, so they never run at once.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class RuleTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "rules-" + Guid.NewGuid().ToString("N"));
        public RuleTests() { Directory.CreateDirectory(dir); Engine.Reset(); }
        public void Dispose() { Engine.Reset(); Resources.Folder = Path.Combine(AppContext.BaseDirectory, "Resources"); }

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

        [Fact]
        public void EasySaveRoundTripsAndMissingKeysLoadDefault()
        {
            Application.persistentDataPath = dir;
            ES2.Save(5, "_i"); ES2.Save(0.25f, "_f"); ES2.Save(true, "_b");
            Assert.Equal(5, ES2.Load<int>("_i"));
            Assert.Equal(5f, ES2.Load<float>("_i"));
            Assert.Equal(0.25f, ES2.Load<float>("_f"));
            Assert.True(ES2.Load<bool>("_b"));
            Assert.True(ES2.Exists("_i"));
            Assert.False(ES2.Exists("_none"));
            Assert.Equal(0, ES2.Load<int>("_none"));
            Assert.Contains("_i=int:5", File.ReadAllText(Path.Combine(dir, "es2.txt")));
        }

        [Fact]
        public void AsyncLoadHoldsAtNinetyPercentUntilActivation()
        {
            string built = null;
            Engine.SceneBuilder = name => { built = name; return true; };
            Engine.Output = _ => { };
            AsyncOperation op = Application.LoadLevelAsync("Next");
            op.allowSceneActivation = false;
            for (int i = 0; i < 30; i++) Engine.Step();
            Assert.Equal(0.9f, op.progress);
            Assert.False(op.isDone);
            Assert.Null(built);
            op.allowSceneActivation = true;
            Engine.Step();
            Assert.True(op.isDone);
            Assert.Equal("Next", built);
            Assert.Equal("Next", Application.loadedLevelName);
            Engine.Output = Console.WriteLine;
        }
    }
}
