// World map, upgrades, shops and dialogues.
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test sets coins, gems or progress in a saved game, drives the map or a shop with
    /// presses, and checks the saved keys and printed text.
    /// </summary>
    public class WorldMapTests
    {
        [Fact]
        public void WorldMapShowsSaveUnlocksAndEntersStages()
        {
            var h = Host.Saved("_currentCoin=int:1000", "_currentGem=int:50", "_normalStage=int:3", "_nstarsStage1=int:3", "_nstarsStage2=int:2");
            // With a save in place, the start goes from Splash to Title without Intro, then
            // through PreLoading to WorldMap.
            h.Run("wait 4;press TitleManager.moveToWorldMap 1;wait 3;show");
            Assert.Equal(new[] { "Splash", "Title", "PreLoading", "WorldMap" }, h.Scenes());
            Assert.Contains("Text_coin: 1000", h.Output);
            Assert.Contains("Text_gem: 50", h.Output);
            h.Run("wait 0.6;show dots3;show stars_1;show stars_2;wait 2;show level_3;show level_4;press LevelManager.loadLevelStage 1;wait 3", "WorldMap");
            Assert.Equal(new[] { "WorldMap", "PreLoading", "Stage_1" }, h.Scenes());
            // Carriage returns are stripped so that dot1 printed with no inactive mark matches on
            // any line ending.
            Assert.Contains("child dot1\n", h.Output.Replace("\r", ""));
            Assert.Contains("child dot4 (inactive)", h.Output);
            // Stages 1 and 2, saved with 3 and 2 stars, show bronze star sprites for those counts.
            Assert.Contains("sprite=starBronze3", h.Output);
            Assert.Contains("sprite=starBronze2", h.Output);
            // With _normalStage 3, level_3 is open and level_4 is still locked.
            Assert.Matches("level_3 at \\([^)]*\\) active", h.Output);
            Assert.Matches("level_4 at \\([^)]*\\) inactive", h.Output);
            Assert.Equal("1", h["_enterLevelNum"]);

            // Stage 0 opens Dialogues rather than Stage_0, and the item counts are read after that
            // entry.
            h.Run("wait 0.1;press LevelManager.musicSoundToggle;press LevelManager.effectSoundToggle;show musicX;press LevelManager.loadLevelStage 0;wait 3", "WorldMap");
            Assert.Equal("0", h["_musicSnd"]);
            Assert.Equal("0", h["_effectSnd"]);
            Assert.Matches("musicX at \\([^)]*\\) active", h.Output);
            Assert.Equal("12", h["_itemTnt"]);
            Assert.Equal("12", h["_itemStone"]);
            Assert.Equal(new[] { "WorldMap", "PreLoading", "Dialogues" }, h.Scenes());

            // Escape and goTitle each leave WorldMap for Title through PreLoading.
            Assert.Equal(new[] { "WorldMap", "PreLoading", "Title" }, h.Run("wait 0.1;key Escape;wait 3", "WorldMap").Scenes());
            Assert.Equal(new[] { "WorldMap", "PreLoading", "Title" }, h.Run("wait 0.1;press LevelManager.goTitle;wait 3", "WorldMap").Scenes());
        }

        [Fact]
        public void RateUsPopUpShowsAtStageEightUntilReviewed()
        {
            // At stage 8 with no review saved, the pop-up shows a remind choice and leaves
            // _reviewState false.
            var h = Host.Saved("_normalStage=int:8", "_reviewState=bool:false").Run("wait 1", "WorldMap");
            Assert.Contains("popup Rate Us", h.Output);
            Assert.Contains("REMIND", h.Output);
            Assert.Equal("false", h["_reviewState"]);
            // Once _reviewState is true, the pop-up no longer appears.
            h.Write("_reviewState", "bool:true");
            Assert.DoesNotContain("popup Rate Us", h.Run("wait 1", "WorldMap").Output);
        }

        [Fact]
        public void UpgradeSpendsCoinsForTheNextStatOrShowsNotEnough()
        {
            // First power upgrade: level 0 becomes 1, power goes from 250 to 275, and coins drop
            // from 1000 to 900, a cost of 100.
            var h = Host.Saved("_currentCoin=int:1000").Run("wait 0.1;press LevelManager.showUpgrade;wait 0.1;press GuiUpgrade.upgradePower;wait 0.1;show", "WorldMap");
            Assert.Equal("1", h["_levelPlayer1Power"]);
            Assert.Equal("275", h["_player1Power"]);
            Assert.Equal("900", h["_currentCoin"]);
            Assert.Contains("Text_coin: 900", h.Output);

            h.Write("_currentCoin", "int:50");
            // With 50 coins, below the cost of 100, the upgrade is refused and neither coins nor
            // level change.
            h.Run("wait 0.1;press LevelManager.showUpgrade;wait 0.1;press GuiUpgrade.upgradePower;wait 0.1;show", "WorldMap");
            Assert.Contains("Not enough coins!", h.Output);
            Assert.Equal("50", h["_currentCoin"]);
            Assert.Equal("1", h["_levelPlayer1Power"]);

            // btnTap2 is shown once _normalStage reaches 8, and a true _reviewState keeps the rate
            // pop-up away; updateDisplayStats 2 moves the panel to knight 2 before the upgrade.
            var k2 = Host.Saved("_currentCoin=int:1000", "_normalStage=int:8", "_reviewState=bool:true")
                .Run("wait 0.1;press LevelManager.showUpgrade;wait 0.1;show btnTap2;press GuiUpgrade.updateDisplayStats 2;press GuiUpgrade.upgradePower;show", "WorldMap");
            Assert.Matches("btnTap2 at \\([^)]*\\) active", k2.Output);
            Assert.Contains("Upgrade Lightning Bolt", k2.Output);
            Assert.Equal("1", k2["_levelPlayer2Power"]);
        }

        [Fact]
        public void ItemShopBuysEachItemOrSendsToCoinShop()
        {
            // Items 1 to 10 are each bought once out of 5000 coins.
            var h = Host.Saved("_currentCoin=int:5000").Run("wait 0.1;press LevelManager.showItemShop;wait 0.1;" +
                string.Join(";", Enumerable.Range(1, 10).Select(i => "press GuiItemShop.buyItem " + i)), "WorldMap");
            // 5000 minus 2750 means the ten items cost 2250 in all.
            Assert.Equal("2750", h["_currentCoin"]);
            Assert.Equal("11", h["_itemTrap"]);
            Assert.Equal("11", h["_itemDefense"]);
            Assert.Equal("12", h["_itemTnt"]);

            h.Write("_currentCoin", "int:50");
            // At 50 coins, item 1 is refused, and the not-enough panel leads on to the coin shop
            // and its 500 gold offer.
            h.Run("wait 0.1;press LevelManager.showItemShop;wait 0.1;press GuiItemShop.buyItem 1;wait 0.1;show;press GuiNotEnoughCoin.enterCoinShop;wait 0.1;show", "WorldMap");
            Assert.Contains("Not enough coins!", h.Output);
            Assert.Equal("50", h["_currentCoin"]);
            Assert.Equal("11", h["_itemTrap"]);
            Assert.Contains("Buy 500Gold", h.Output);
        }

        [Fact]
        public void CoinShopTradesGemsAndGemPacksStayUnpaid()
        {
            // From 100 coins and 100 gems, ending at 1200 and 40 means the first trade gave 1100
            // coins for 60 gems; the second trade, short of gems, opens the not-enough-gem panel.
            var h = Host.Saved("_currentCoin=int:100", "_currentGem=int:100").Run("wait 0.1;press LevelManager.showCoinShop;wait 0.1;press GuiCoinShop.buyCurrency 2;" +
                "press GuiCoinShop.buyCurrency 2;wait 0.1;show Canvas_notEnoughGem;press GuiNotEnoughGem.enterGemShop;wait 0.1;press GuiCoinShop.buyCurrency 1;wait 0.2", "WorldMap");
            Assert.Equal("1200", h["_currentCoin"]);
            Assert.Equal("40", h["_currentGem"]);
            Assert.Matches("Canvas_notEnoughGem at \\([^)]*\\) active", h.Output);
            Assert.Contains("purchase gemproc01: unpaid", h.Output);
            Assert.Contains("Purchase Failed", h.Output);
        }

        [Fact]
        public void DialoguePlaysInTheDeviceLanguageThenRoutes()
        {
            // Stage 0 plays Leo first and then Lucy after one next; a second next ends the
            // dialogue and loads Stage_0 through PreLoading.
            var h = Host.Saved().Run("wait 0.1;press LevelManager.loadLevelStage 0;wait 3;show;show avatarLeo;press DialogueNextScript.nextDialogue;show;show avatarLucy;press DialogueNextScript.nextDialogue;wait 3", "WorldMap");
            Assert.Contains("Text_name: Leo", h.Output);
            Assert.Contains("Text_name: Lucy", h.Output);
            Assert.Matches("avatarLeo at \\([^)]*\\) active", h.Output);
            Assert.Matches("avatarLucy at \\([^)]*\\) active", h.Output);
            Assert.Equal(new[] { "WorldMap", "PreLoading", "Dialogues", "PreLoading", "Stage_0" }, h.Scenes());

            h.Write("_enterLevelNum", "int:0");
            // With Korean as the language, Leo's name is shown in Korean, and Escape skips on to
            // Stage_0.
            Assert.Contains("Text_name: 레오", h.Run("wait 1;show;key Escape;wait 3", "--lang", "Korean", "Dialogues").Output);
            Assert.Equal(new[] { "Dialogues", "PreLoading", "Stage_0" }, h.Scenes());
            // With code 29, one past the last stage tested, skipDialogue goes straight to Ending
            // without PreLoading.
            h.Write("_enterLevelNum", "int:29");
            Assert.Equal(new[] { "Dialogues", "Ending" }, h.Run("wait 1;press SceneManager.skipDialogue;wait 3", "Dialogues").Scenes());
        }
    }
}
