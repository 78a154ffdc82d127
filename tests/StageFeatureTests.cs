// Stage items, special tiles, knight skills, bosses, help, tutorial and camera.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace Tests
{
    public class StageFeatureTests
    {
        static string Repeat(string commands, int times) { return string.Concat(Enumerable.Repeat(commands, times)); }

        /// <summary>
        /// Takes the second of the coordinates StageTests.Pos returns for the named object, which
        /// is its height.
        /// </summary>
        static float Y(string output, string name) { return StageTests.Pos(output, name)[1]; }

        [Fact]
        public void ItemsArePlacedCountedAndHurtOrRefusedOnWalls()
        {
            // Item 57 is chosen and set on tile 8,1, using one from the saved trap count. The 25
            // shows, 0.3 s apart, watch the wave reach it, and the show after 6 s finds it gone.
            var h = StageTests.AtStage(1).Run("wait 2;press GameManager.showHideItemBox;press GameManager.selectItems 57;tile 8,1;show trapItem,8,1;" +
                "press GameManager.showHideItemBox;show;press TextGateCounter.setZeroToStart;" + Repeat("wait 0.3;show;", 25) + "wait 6;show trapItem,8,1", "Stage_1");
            Assert.Matches("trapItem,8,1 at \\([^)]*\\) active", h.Output);
            Assert.Contains("txtCountTrap: 9", h.Output);
            Assert.Equal("9", h["_itemTrap"]);
            Assert.Contains("damageGUIText(Clone): - 20", h.Output);         // _TrapHitFactor1
            Assert.Contains("no object trapItem,8,1", h.Output);              // its time is up

            var refused = StageTests.AtStage(5).Run("wait 2;press GameManager.showHideItemBox;press GameManager.selectItems 57;tile 9,3;show GameManager;" +
                "tile 9,2;press GameManager.showHideItemBox;press GameManager.selectItems 58;tile 9,1;show GameManager", "Stage_5");
            Assert.Contains("last=_errorSnd", refused.Output);
            Assert.Equal("9", refused["_itemTrap"]);                          // only the check wall took one, sliding down to 9,1
            Assert.Equal("10", refused["_itemBomb"]);                         // 9,1 already held the trap

            // Range(61, 6) yields 61 to 66, one per instant item, each box opened, picked and
            // given 0.1 s. The loop below expects every count at 9.
            var instant = StageTests.AtStage(1).Run("wait 2;" + string.Concat(Enumerable.Range(61, 6).Select(n =>
                "press GameManager.showHideItemBox;press GameManager.selectItems " + n + ";wait 0.1;")), "Stage_1");
            foreach (string item in new[] { "FrostTime", "Heal1", "Heal2", "PowerUp", "Fever", "Defense" })
                Assert.Equal("9", instant["_item" + item]);
        }

        [Fact]
        public void ItemFactorsFollowTheGameMode()
        {
            // Item 58 goes on 8,1 before the wave, and sixty shows 0.2 s apart, about 12 s,
            // collect the damage numbers.
            string run = "wait 2;press GameManager.showHideItemBox;press GameManager.selectItems 58;tile 8,1;press GameManager.showHideItemBox;press TextGateCounter.setZeroToStart;" + Repeat("wait 0.2;show;", 60);
            Assert.Matches("damageGUIText\\(Clone\\): - (30|60)\n", StageTests.AtStage(1).Run(run, "Stage_1").Output);      // or a critical (x2)
            // The only change is the second argument to AtStage. The damage expected is four times
            // as high: 120 against 30, 240 against 60.
            Assert.Matches("damageGUIText\\(Clone\\): - (120|240)\n", StageTests.AtStage(1, 2).Run(run, "Stage_1").Output);
        }

        [Fact]
        public void SpecialTilesCarryTheKnights()
        {
            // Each run names a stage, its commands and the object whose height is checked; for the
            // spike run that object is the spike itself.
            var runs = new (int stage, string commands, string knight)[]
            {
                (4, "wait 6;press GameManager.selectKnight 1;tile 9,1;wait 8;show Knight1(Clone)", "Knight1(Clone)"),             // spring
                (8, "wait 1;press GameManager.selectKnight 2;tile 6,7;wait 6;show Knight2(Clone);show train,6,7;show train,1,7", "Knight2(Clone)"),
                (10, "wait 6;press GameManager.selectKnight 1;tile 8,1;wait 6;show Knight1(Clone);show elevator,8,4", "Knight1(Clone)"),
                (9, "wait 6;press GameManager.selectKnight 1;tile 7,1;wait 1;show Knight1(Clone)", "Knight1(Clone)"),            // portal
                (6, "wait 1;press GameManager.selectKnight 1;tile 8,4;" + Repeat("wait 0.3;show spikeUp,6,5;", 20), "spikeUp,6,5"),
            };
            var outputs = new string[runs.Length];
            // Every run is a separate host process with its own save folder, so two can run at
            // once. Writing into outputs[i] keeps the results in run order.
            Parallel.For(0, runs.Length, new ParallelOptions { MaxDegreeOfParallelism = 2 }, i =>
                outputs[i] = StageTests.AtStage(runs[i].stage).Run(runs[i].commands, "Stage_" + runs[i].stage).Output);
            // The third argument makes xUnit compare the heights rounded to 2 decimals.
            Assert.Equal(-0.348f, Y(outputs[0], "Knight1(Clone)"), 2);             // launched up to row 4
            Assert.Equal(2.262f, Y(outputs[1], "Knight2(Clone)"), 2);              // carried along row 7
            Assert.Contains("no object train,6,7", outputs[1]);
            Assert.Equal(-0.348f, Y(outputs[2], "Knight1(Clone)"), 2);             // the elevator up to row 4
            Assert.Equal(2.262f, Y(outputs[3], "Knight1(Clone)"), 2);              // the portal's pair on row 7
            // Each show of the spike yields its y coordinate, parsed in the invariant culture to
            // match the dot decimals the pattern requires.
            var spike = Regex.Matches(outputs[4], "spikeUp,6,5 at \\([-0-9.]+, ([-0-9.]+)").Cast<Match>().Select(m => float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture)).ToList();
            Assert.True(spike.Min() < 0 && spike.Last() > 0.4f, "the spike falls and rises again");
        }

        [Fact]
        public void KnightSkillsHurtThenCoolDownAndComeBack()
        {
            // Knight 2 is chosen once the wave has started and casts both skills, each followed by
            // a bare show.
            var k2 = StageTests.AtStage(8).Run("wait 2;press TextGateCounter.setZeroToStart;wait 6;press GameManager.selectKnight 2;press GameManager.selectMagic 1;wait 2.5;show;press GameManager.selectMagic 2;wait 3;show", "Stage_8");
            Assert.Contains("bolt (-1.39,-0.35) -> ", k2.Output);                 // chain lightning from knight 2
            Assert.Matches("bolt \\([-0-9.]+,10\\) -> ", k2.Output);              // the storm from the sky
            Assert.Matches("damageGUIText\\(Clone\\): - \\d+", k2.Output);

            var k1 = StageTests.AtStage(1).Run("wait 2;press TextGateCounter.setZeroToStart;wait 6;press GameManager.selectKnight 1;press GameManager.selectMagic 1;" + Repeat("wait 0.3;show;", 15), "Stage_1");
            Assert.Matches("damageGUIText\\(Clone\\): - (30|60)\n", k1.Output);  // a fireball (or its critical), not a sword hit (25)

            var cool = StageTests.AtStage(15).Run("wait 1;press GameManager.selectKnight 3;press GameManager.selectMagic 1;show BtnMagic1;wait 15;show blackBox1_knight3;" +
                "wait 16;show blackBox1_knight3;show BtnMagic1", "Stage_15");
            // The trailing space keeps this from matching buttonbg_skill_selected on the show
            // taken right after the cast.
            Assert.Contains("sprite=buttonbg_skill ", cool.Output);
            Assert.Matches("blackBox1_knight3 at \\([^)]*\\) active", cool.Output);
            Assert.Matches("blackBox1_knight3 at \\([^)]*\\) inactive", cool.Output);
            // LastIndexOf limits the search to the final BtnMagic1 show, which comes after both
            // waits, about 31 s in.
            Assert.Contains("sprite=buttonbg_skill_selected", cool.Output.Substring(cool.Output.LastIndexOf("BtnMagic1 at")));
        }

        [Fact]
        public void BossesUseTheirSkillsWithBossMusicAndDropLoot()
        {
            // These keys are joined by commas and split again below into Host.Saved's key list, so
            // no value may contain a comma.
            string strong = "_player1Power=float:20000,_player2Power=float:20000,_player3Power=float:20000,_player1CriticalHitProbability=float:0,_player2CriticalHitProbability=float:0,_player3CriticalHitProbability=float:0,_player2HitFactor=float:150,_player3HitFactor=float:150";
            // The ogre's skills come at random times after it appears: against knights of moderate power it
            // lives through them all; strong knights kill it for the victory and its loot.
            string moderate = "_player1Power=float:1000,_player1CriticalHitProbability=float:0";
            var runs = new (int stage, string save, string shows)[]
            {
                (7, moderate, "show BGMboss;show orgeFist1GameObject(Clone);show orgeGoldFist1GameObject(Clone)"),
                (7, strong, "show"),
                (14, strong, "show breathSndObj;show fireBallDuckFX(Clone)"),
                (21, strong, "show smallFires"),
                (28, strong, "show monsterMeteorFX(Clone);show iceStormFX(Clone);show fireBallMonsterFX(Clone);show monsterIceBallFX(Clone)"),
            };
            var outputs = new string[runs.Length];
            Parallel.For(0, runs.Length, new ParallelOptions { MaxDegreeOfParallelism = 2 }, i =>
            {
                var h = Host.Saved(("_enterLevelNum=int:" + runs[i].stage + "," + runs[i].save).Split(','));
                // Knight 2's chain lightning now and then, so that no monster stays behind the archer.
                string cast = runs[i].stage == 7 ? "" : "press GameManager.selectKnight 2;press GameManager.selectMagic 1;";
                // Fourteen rounds of the optional cast, each followed by 31 one-second waits with
                // the run's shows, give 434 s of play per stage.
                outputs[i] = h.Run("wait 3;press GuiHelp.closeCanvas;press TextGateCounter.setZeroToStart;" + Repeat(cast + Repeat("wait 1;" + runs[i].shows + ";", 31), 14), "Stage_" + runs[i].stage).Output;
            });
            Assert.Matches("orgeFist1GameObject\\(Clone\\) at \\([^)]*\\) active", outputs[0]);
            Assert.Matches("orgeGoldFist1GameObject\\(Clone\\) at \\([^)]*\\) active", outputs[0]);
            Assert.Contains("AudioSource playing", outputs[0]);                 // the boss music
            Assert.Contains("Text_victory: VICTORY", outputs[1]);
            // More than five distinct gold totals means the gold grew in several steps rather than
            // all at once.
            var gold = Regex.Matches(outputs[1], "goldText: (\\d+)").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).Distinct().Count();
            Assert.True(gold > 5, "loot comes in over time");
            Assert.Matches("(fireBallDuckFX\\(Clone\\)|breathSndObj) at \\([^)]*\\) active", outputs[2]);      // the duck breathes or casts its ring
            // The lookaheads reject a bolt starting at -1.39,-0.35 and any bolt starting at height
            // 10, the two sources the skill test sees for knight 2.
            Assert.Matches("bolt \\((?!-1\\.39,-0\\.35)[-0-9.]+,(?!10\\))[-0-9.]+\\)", outputs[3]);   // the orc's eye bolts, not knight 2's
            Assert.Matches("(monsterMeteorFX|iceStormFX|fireBallMonsterFX|monsterIceBallFX)\\(Clone\\) at \\([^)]*\\) active|bolt \\((?!-1\\.39,-0\\.35)", outputs[4]);   // the mad king's skills (the pools hold inactive clones from the start)
        }

        [Fact]
        public void HelpShowsOnceAndCloses()
        {
            var h = StageTests.AtStage(2).Run("wait 2;show;press GuiHelp.closeCanvas;wait 0.5;show Canvas_help", "Stage_2");
            Assert.Contains("Text_helpTurn: Turn", h.Output);
            Assert.Equal("1", h["_helpTurn"]);
            Assert.Matches("Canvas_help at \\([^)]*\\) inactive", h.Output);
            // The second Run reuses the same save folder, where _helpTurn is now 1, so the help
            // text must not appear again.
            Assert.DoesNotContain("Text_helpTurn", h.Run("wait 2;show", "Stage_2").Output);
        }

        [Fact]
        public void TutorialLeadsThroughEveryStepThenCloses()
        {
            // The run starts on WorldMap and enters stage 0 through the level manager. The two
            // nextDialogue presses pass the dialogue scene, and then the tutorial steps are
            // pressed in order.
            var h = StageTests.AtStage(0).Run("wait 0.1;press LevelManager.loadLevelStage 0;wait 3;press DialogueNextScript.nextDialogue;press DialogueNextScript.nextDialogue;wait 4;" +
                "show;press GuiTutorial.selectKnight;show;press GuiTutorial.moveKnight;show;press GuiTutorial.startWave;wait 35;show;press GuiTutorial.magic;wait 40;show;" +
                "press GuiTutorial.openItem;press GuiTutorial.selectItem1;press GuiTutorial.setItem1;press GuiTutorial.openItem;press GuiTutorial.selectItem2;press GuiTutorial.setItem2;show;" +
                "wait 1;show Canvas_tutorial;show stoneItem,7,1;show tntItem,6,1", "WorldMap");
            Assert.Equal(new[] { "WorldMap", "PreLoading", "Dialogues", "PreLoading", "Stage_0" }, h.Scenes());
            foreach (string step in new[] { "Text_btnSelectKnight", "Text_btnMoveKnight", "Text_btnStartWave", "Text_btnMagic", "Text_btnOpenItem", "Text_goodLuckText" })
                Assert.Contains(step, h.Output);
            Assert.Matches("Canvas_tutorial at \\([^)]*\\) inactive", h.Output);
            Assert.Matches("stoneItem,7,1 at \\([^)]*\\) active", h.Output);
            Assert.Matches("tntItem,6,1 at \\([^)]*\\) active", h.Output);
            Assert.Equal("11", h["_itemStone"]);                                  // granted on entering, then set
        }

        [Fact]
        public void CameraZoomsWithinLimitsAndDragsWithinBounds()
        {
            // Each touch gives finger positions and a bare touch lifts them all. The first pair
            // spreads from 80 to 120 px and a drag follows. The second spreads to 680 px, toward
            // the size 8 floor. The third closes to 20 px, toward the 13.9 ceiling.
            var h = StageTests.AtStage(1).Run("wait 1;touch 600 360 680 360;wait 0.1;touch 580 360 700 360;wait 0.1;touch;wait 0.1;touch 640 360;wait 0.1;touch 0 0;wait 0.1;show Main Camera;" +
                "touch 540 360 740 360;wait 0.1;touch 440 360 840 360;wait 0.1;touch 300 360 980 360;wait 0.1;touch;wait 0.1;show Main Camera;" +
                "touch 300 360 980 360;wait 0.1;touch 620 360 660 360;wait 0.1;touch 630 360 650 360;wait 0.1;touch;wait 0.1;show Main Camera", "Stage_1");
            var sizes = Regex.Matches(h.Output, "Camera size=([0-9.]+)").Cast<Match>().Select(m => float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture)).ToList();
            // The first size must lie strictly between the two limits that the later gestures
            // reach.
            Assert.True(sizes[0] < 13.9f && sizes[0] > 8, "zoomed in");
            Assert.Equal(8f, sizes[1]);
            Assert.Equal(13.9f, sizes[2]);
            // Only the text before the first "Camera size" is searched, so the position is the one
            // from the first show, taken after the drag.
            float[] dragged = StageTests.Pos(h.Output.Substring(0, h.Output.IndexOf("Camera size")), "Main Camera");
            Assert.True(dragged[0] > 0 && dragged[1] > 0, "dragged");
            Assert.Contains("Main Camera at (0, 0, -16)", h.Output);              // held at the origin fully zoomed out
        }
    }
}
