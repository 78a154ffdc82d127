// Jobs 1-5 of the start: Splash, Intro, Title, PreLoading, Ending, version migration.
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test starts a Host, fresh or from a written save, and checks the order of scenes and
    /// the saved values.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void FirstStartSavesDefaultsThenIntroOnceThenTitle()
        {
            // With no save, five seconds reach Intro and store the first-start defaults.
            var h = new Host().Run("wait 5");
            Assert.Equal(new[] { "Splash", "Intro" }, h.Scenes());
            var s = h.Saved();
            Assert.Equal("1", s["_isExistedData"]);
            Assert.Equal("0", s["_currentCoin"]);
            Assert.Equal(10, s.Keys.Count(k => k.StartsWith("_item")));
            Assert.Equal("250", s["_player1Power"]);          // knight1.csv, level 0
            Assert.Equal("800", s["_TntHitFactor4"]);         // item_ability.csv
            // With _IntroState set to 1, the next start goes from Splash to Title and skips Intro.
            h.Write("_IntroState", "int:1");
            Assert.Equal(new[] { "Splash", "Title" }, h.Run("wait 5").Scenes());
        }

        [Fact]
        public void IntroScrollsToTitleOrSkipsOnEscape()
        {
            // Fourteen seconds with no input let Intro run out through PreLoading into Title and
            // store _IntroState as 1.
            var h = new Host().Run("wait 4;wait 10");
            Assert.Equal(new[] { "Splash", "Intro", "PreLoading", "Title" }, h.Scenes());
            Assert.Equal("1", h["_IntroState"]);
            // Escape once Intro has begun jumps to PreLoading, and 0.1 seconds is too short to get
            // any further.
            var skip = new Host().Run("wait 3.5;key Escape;wait 0.1", "Splash");
            Assert.Equal(new[] { "Splash", "Intro", "PreLoading" }, skip.Scenes());
        }

        [Fact]
        public void TitleTogglesLanguageLinksQuitAndPlay()
        {
            var h = new Host().Run("wait 1", "Splash");
            // The short first run creates the save, so _IntroState can be written before the run
            // that reaches Title.
            h.Write("_IntroState", "int:1");
            // One music toggle stores 0 and shows the MusicX mark.
            h.Run("wait 4;press TitleManager.musicSoundToggle;show MusicX");
            Assert.Equal("0", h["_musicSnd"]);
            Assert.Contains("MusicX at (0, 0, 0) active", h.Output);
            // A second music toggle restores 1 and hides the mark; the effect toggle changes only
            // its own key.
            h.Run("press TitleManager.musicSoundToggle;press TitleManager.effectSoundToggle;show MusicX;show EffectX", "Title");
            Assert.Equal("1", h["_musicSnd"]);
            Assert.Equal("0", h["_effectSnd"]);
            Assert.Contains("MusicX at (0, 0, 0) inactive", h.Output);
            Assert.Contains("EffectX at (0, 0, 0) active", h.Output);

            // Choosing the Japanese flag stores language state 2 and swaps BtnJp to its second
            // flag sprite.
            h.Run("press TitleManager.showCredit;show;press TitleManager.HideCredit;press TitleManager.ShowSetLang;press LangManager.changeFlagToJp;show BtnJp;press TitleManager.openFacebook", "Title");
            Assert.Contains("CreditText: Credits", h.Output);
            Assert.Contains("sprite=sprFlagJp2", h.Output);
            Assert.Equal("2", h["_langState"]);
            Assert.Contains("url http://www.facebook.com/examplestudiopage/", h.Output);

            // Escape on Title opens QuitWin, and confirming leaves quit as the last output.
            h.Run("key Escape;show QuitWin;press QuitWinScript.quitAppFunc;wait 1;show", "Title");
            Assert.Contains("QuitWin at (0, 0, 0) active", h.Output);
            Assert.EndsWith("quit", h.Output.Trim());

            // Mode 2 is saved, and the show at 0.2 seconds catches the loading bar at 0.1 or more
            // but below 1.
            h.Run("press TitleManager.moveToWorldMap 2;wait 0.2;show;wait 3", "Title");
            Assert.Equal("2", h["_gamePlayMode"]);
            Assert.Equal(new[] { "Title", "PreLoading", "WorldMap" }, h.Scenes());
            Assert.Matches("scrollbar 0\\.[1-9]", h.Output);

            h.Run("press TitleManager.moveToIntro;wait 3", "Title");
            Assert.Equal(new[] { "Title", "PreLoading", "Intro" }, h.Scenes());
        }

        [Theory]
        [InlineData(-100, "WorldMap", "none")]
        [InlineData(-102, "Title", "none")]
        [InlineData(0, "Dialogues", "_spr_Green_sprBackground")]
        [InlineData(-1, "Stage_0", "_spr_Green_sprBackground")]
        [InlineData(-8, "Dialogues", "_spr_Green_sprBackground")]
        [InlineData(15, "Stage_15", "_spr_Mine_sprBackground")]
        public void PreLoadingRoutesByLevelCode(int code, string scene, string art)
        {
            // The first short run creates a save; the level code is then written, and the run
            // starts in PreLoading.
            var h = new Host().Run("wait 1", "Splash");
            h.Write("_enterLevelNum", "int:" + code);
            h.Run("wait 0.1;show Background;wait 3", "PreLoading");
            // Only the first two scenes are compared, so anything loaded later in the 3 seconds is
            // ignored.
            Assert.Equal(new[] { "PreLoading", scene }, h.Scenes().Take(2));
            Assert.Contains("sprite=" + art, h.Output);
            // Code -8 routes to Dialogues and rewrites the saved code to a plain 8.
            if (code == -8) Assert.Equal("8", h["_enterLevelNum"]);
        }

        [Fact]
        public void EndingScrollsShowsCloseThenTitle()
        {
            // CloseBtn is hidden at 2 seconds, shown by 4, and Title follows within 8.
            var h = new Host().Run("wait 2;show CloseBtn;wait 2;show CloseBtn;wait 4", "Ending");
            Assert.Contains("CloseBtn at (0, 0, 0) inactive", h.Output);
            Assert.Contains("CloseBtn at (0, 0, 0) active", h.Output);
            Assert.Equal(new[] { "Ending", "Title" }, h.Scenes());
        }

        [Fact]
        public void VersionMigrationResetsStarsAndRereadsFactors()
        {
            // The first run creates the save; the older version, a hard-mode star count and a
            // changed factor are written before a second start.
            var h = new Host().Run("wait 1");
            h.Write("_currentVersion", "float:1.05");
            h.Write("_hstarsStage3", "int:3");
            h.Write("_TntHitFactor2", "float:1");
            h.Run("wait 1");
            // The second start raises the version to 1.06, clears the stars and reads the factor
            // back as 200.
            Assert.Equal("1.06", h["_currentVersion"]);
            Assert.Equal("0", h["_hstarsStage3"]);
            Assert.Equal("200", h["_TntHitFactor2"]);
        }
    }
}
