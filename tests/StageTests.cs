// The stage: grid, knights, waves, combat, clear, defeat, pause and speed.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test builds a Host, runs a semicolon-separated script of wait, press, key, tile and
    /// show steps, and then checks its printed output, its list of scenes or its saved keys.
    /// </summary>
    public class StageTests
    {
        // A save past its first start, entering stage N.
        public static Host AtStage(int n, int mode = 1)
        {
            // Both entries use the name=type:value form: the stage number to enter and the play
            // mode, which defaults to 1; the pause test passes 2 for its hard-mode speed check.
            return Host.Saved("_enterLevelNum=int:" + n, "_gamePlayMode=int:" + mode);
        }

        // The position `show NAME` printed (its first or last time).
        public static float[] Pos(string output, string name, bool first = false)
        {
            // The name is escaped because knight names carry parentheses, as in Knight1(Clone),
            // which the pattern would otherwise read as a group; First and Last throw if the name
            // was never printed.
            var all = Regex.Matches(output, Regex.Escape(name) + " at \\(([-0-9.]+), ([-0-9.]+), ([-0-9.]+)\\)").Cast<Match>();
            var m = first ? all.First() : all.Last();
            // Only groups 1 and 2, x and y, are parsed, and z is matched but dropped; the
            // invariant culture keeps the dot as the decimal separator on any machine locale.
            return new[] { 1, 2 }.Select(i => float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture)).ToArray();
        }

        /// <summary>
        /// The knight's position is its first or last sighting, as chosen, but the tile's is always
        /// its last.
        /// </summary>
        static void Near(string output, string knight, string tile, bool first = false)
        {
            float[] a = Pos(output, knight, first), b = Pos(output, tile);
            // Each axis must differ by less than 0.2, so a knight at (4.1, 1.05) passes on tile
            // (4.0, 1.0), while a gap of exactly 0.2 on either axis fails.
            Assert.True(Math.Abs(a[0] - b[0]) < 0.2f && Math.Abs(a[1] - b[1]) < 0.2f, knight + " not on " + tile);
        }

        // The number after the last "LABEL: " that `show` printed.
        public static int Last(string output, string label)
        {
            // The label goes into the pattern unescaped and only unsigned digits are captured, so
            // a minus sign or a regex character in the label breaks the match; with no match at
            // all, Last throws.
            return int.Parse(Regex.Matches(output, label + ": (\\d+)").Cast<Match>().Last().Groups[1].Value);
        }

        [Fact]
        public void SetUpBuildsGridKnightsWalkToEndThenFollowTaps()
        {
            // The save names stage 0, but the run starts in WorldMap and loads stage 1 by hand;
            // the knight is shown after the 8 second start, then again after selecting it, tapping
            // tile 8,7 and waiting 8 more seconds.
            var h = AtStage(0).Run("wait 0.1;press LevelManager.loadLevelStage 1;wait 8;show;show btnWaveStart1;show Knight1(Clone);show 4,1;" +
                "press GameManager.selectKnight 1;tile 8,7;wait 8;show Knight1(Clone);show 8,7", "WorldMap");
            Assert.Equal(new[] { "WorldMap", "PreLoading", "Stage_1" }, h.Scenes());
            Assert.Contains("waveCountText1: GO", h.Output);
            Assert.Matches("btnWaveStart1 at \\([^)]*\\) active", h.Output);
            // The first sighting comes from before the tap, so it checks where the knight stopped
            // on its own.
            Near(h.Output, "Knight1(Clone)", "4,1", true);
            Near(h.Output, "Knight1(Clone)", "8,7");      // two floors up, by the ladders
        }

        [Fact]
        public void WavesSpawnFightDropCoinsAndEarlyStartPays()
        {
            // After the 8 second start, sixty half-second rounds sample 30 seconds of fighting,
            // each printing the scene and the knight's power bar.
            var h = AtStage(1).Run("wait 5;press TextGateCounter.setZeroToStart;wait 3;" + string.Concat(Enumerable.Repeat("wait 0.5;show;show Knight1(Clone)/Knight_player1/powerBar;", 60)), "Stage_1");
            // The damage text carries a minus sign before the number.
            Assert.Matches("damageGUIText\\(Clone\\): - \\d+", h.Output);
            // The pattern needs the power bar's position line followed directly by a transform
            // whose x scale starts with 0., a bar below full.
            Assert.Matches("powerBar at [^\n]*\n  Transform scale=\\(0\\.", h.Output);     // through two waves, as the knight may kill a whole wave unhurt
            // 2/3 shows the second of three waves was reached during the samples.
            Assert.Contains("waveText: 2/3", h.Output);

            // A strong knight ends wave 1 at a steady time, so the early start falls inside the next countdown.
            h = AtStage(1);
            h.Write("_player1HitFactor", "float:100");
            // The scene is shown before and after the second early start, so the last goldText
            // includes the payout.
            h.Run("wait 5;press TextGateCounter.setZeroToStart;wait 14;show;press TextGateCounter.setZeroToStart;show", "Stage_1");
            // Cutting the output at the last section header drops the final show, so this reads
            // the gold printed just before the press.
            int before = Last(h.Output.Substring(0, h.Output.LastIndexOf("in scene")), "goldText");
            int paid = Last(h.Output, "goldText") - before;    // 5 gold a whole second left on the countdown
            // For example, 3 whole seconds left pays 15 and passes, while a payout of 0 or 12
            // fails.
            Assert.True(paid > 0 && paid % 5 == 0, "early start paid " + paid);
        }

        [Fact]
        public void ClearSavesEarningsStarsAndUnlocksNextStage()
        {
            var h = AtStage(1);
            // Starting at 100 coins lets the saved total be checked as the start plus the victory
            // payout.
            h.Write("_currentCoin", "int:100");
            // 150 seconds leaves time for every wave to clear; nextStage then returns to WorldMap,
            // where level_2 is shown.
            h.Run("wait 5;press TextGateCounter.setZeroToStart;wait 150;show;press GameManager.nextStage;wait 5;show level_2", "Stage_1");
            Assert.Contains("Text_victory: VICTORY", h.Output);
            Assert.Contains("star3: star", h.Output);
            // If the victory text shows 340, _currentCoin must read 440 and _winCoins 340.
            int earned = Last(h.Output, "victoryCoinText");
            Assert.Equal((100 + earned).ToString(), h["_currentCoin"]);
            Assert.Equal(earned.ToString(), h["_winCoins"]);
            // Clearing stage 1 opens stage 2 and stores the three stars shown on the victory
            // panel.
            Assert.Equal("2", h["_normalStage"]);
            Assert.Equal("3", h["_nstarsStage1"]);
            // Leaving for WorldMap stores a negative code rather than the plain stage number,
            // which restart keeps in the defeat test.
            Assert.Equal("-2000", h["_enterLevelNum"]);
            Assert.Equal(new[] { "Stage_1", "PreLoading", "WorldMap" }, h.Scenes());
            Assert.Matches("level_2 at \\([^)]*\\) active", h.Output);
        }

        [Fact]
        public void DefeatShowsPanelSavesEarningsAndRestartOrExitRoute()
        {
            // Knights that kill at a blow but fall at one: they earn gold, then lose at a steady time.
            var h = Host.Saved("_enterLevelNum=int:8", "_player1Power=float:60", "_player2Power=float:60", "_player1HitFactor=float:500", "_player2HitFactor=float:500");
            // restart goes back through PreLoading into Stage_8 itself.
            h.Run("wait 5;press TextGateCounter.setZeroToStart;wait 60;show;press GameManager.restart;wait 3", "Stage_8");
            Assert.Contains("Text_defeat: DEFEAT", h.Output);
            // The saved coins equal the last gold printed, so a defeat keeps what was earned.
            Assert.Equal(Last(h.Output, "goldText").ToString(), h["_currentCoin"]);
            Assert.Equal("0", h["_isWin"]);
            Assert.Equal("8", h["_enterLevelNum"]);
            Assert.Equal(new[] { "Stage_8", "PreLoading", "Stage_8" }, h.Scenes());
            // The second run starts in Stage_8 again and exits to WorldMap instead of restarting.
            h.Run("wait 1;press GameManager.exitGame;wait 3", "Stage_8");
            Assert.Equal("-8000", h["_enterLevelNum"]);
            Assert.Equal(new[] { "Stage_8", "PreLoading", "WorldMap" }, h.Scenes());
        }

        [Fact]
        public void PauseSpeedSoundAndBackKey()
        {
            // The five bare show steps catch, in order: paused, speed 2x, speed back to 1x, paused
            // by the first Escape, and resumed by the second.
            var h = AtStage(1).Run("wait 3;press GameManager.pauseGame;wait 1;show;press GameManager.resumeGame;press TimeScaleSetter.callTimeScaleSetter;show;" +
                "press TimeScaleSetter.callTimeScaleSetter;show;press GameManager.pauseGame;press GameManager.musicSoundToggle;press GameManager.effectSoundToggle;" +
                "show text_x;press GameManager.resumeGame;key Escape;show;key Escape;show", "Stage_1");
            // Skip(1) drops the text before the first section header, so shows[0] to shows[4]
            // match those five shows.
            string[] shows = h.Output.Split("in scene").Skip(1).ToArray();
            Assert.Contains("Text_pause: PAUSE", shows[0]);
            Assert.Contains("timeScaleText: 2x", shows[1]);
            Assert.Contains("timeScaleText: 1x", shows[2]);
            Assert.Contains("Text_pause: PAUSE", shows[3]);
            Assert.DoesNotContain("Text_pause", shows[4]);
            // Each toggle was pressed once while paused, turning sound from the default on to off.
            Assert.Equal("0", h["_musicSnd"]);
            Assert.Equal("0", h["_effectSnd"]);
            // In play mode 2, two presses reach 3x instead of returning to 1x as in mode 1.
            var hard = AtStage(1, 2).Run("wait 1;press TimeScaleSetter.callTimeScaleSetter;press TimeScaleSetter.callTimeScaleSetter;show", "Stage_1");
            Assert.Contains("timeScaleText: 3x", hard.Output);
            // A Host with no save starts straight in Stage_1.
            var first = new Host().Run("wait 1;press GameManager.pauseGame;show btn_musicSound;show btn_effectSound", "Stage_1");
            Assert.Equal(2, Regex.Matches(first.Output, "child text_x \\(inactive\\)").Count);     // no save yet: the defaults, sound on
        }

        [Fact]
        public void EveryStageLoadsItsKnightsAndPlaysItsFirstWave()
        {
            // There is one slot per stage, 0 to 28, each written only by its own run.
            var outputs = new string[29];
            // At most two stages run at once.
            Parallel.For(0, 29, new ParallelOptions { MaxDegreeOfParallelism = 2 }, n =>
                outputs[n] = AtStage(n).Run("wait 3;show Knight1(Clone);show Knight2(Clone);show Knight3(Clone);press TextGateCounter.setZeroToStart;wait 20;show;show Knight1(Clone)/Knight_player1/powerBar", "Stage_" + n).Output);
            for (int n = 0; n <= 28; n++)
            {
                string o = outputs[n];
                // The game's own race: a knocked-back monster whose knight has just died.
                string errors = Regex.Replace(o, "NullReferenceException[^\n]*\n[^\n]*resetKnockBackPosition", "");
                // Only a NullReferenceException whose next line names resetKnockBackPosition is
                // removed; any other exception fails the stage, and the message shows up to 200
                // characters before it.
                Assert.False(errors.Contains("Exception"), "stage " + n + ": " + errors.Substring(Math.Max(0, errors.IndexOf("Exception") - 200)));
                // Knight2 is expected from stage 8 and Knight3 from stage 15, and comparing
                // booleans also fails when a knight shows up too early.
                Assert.Equal(n >= 8, o.Contains("Knight2(Clone) at"));
                Assert.Equal(n >= 15, o.Contains("Knight3(Clone) at"));
                // Any one sign of combat passes: gold starting with a nonzero digit, a power bar
                // scaled below 1, or the note that Knight1 no longer exists.
                Assert.True(Regex.IsMatch(o, "goldText: [1-9]") || o.Contains("scale=(0.") || o.Contains("no object Knight1"), "no fight in stage " + n);
            }
        }
    }
}
