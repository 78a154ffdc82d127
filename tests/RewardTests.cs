// Free coins from rewarded ads and their timed claim, the share bonus, the ad scripts, the turret.
using System;
using System.Linq;
using Xunit;

namespace Tests
{
    public class RewardTests
    {
        [Fact]
        public void FreeCoinAfterDefeatCountsUpInBandAndClaimWaits()
        {
            // Knight powers of 10 at stage 8 lead to the defeat asserted below. btnFreeCoin is
            // shown 0.1 s after the ad and again 30 s later, so the claim button can be seen first
            // locked and then open.
            var h = Host.Saved("_enterLevelNum=int:8", "_player1Power=float:10", "_player2Power=float:10").Run("wait 2;press TextGateCounter.setZeroToStart;wait 60;show;add AdsStateLogScript;press GameManager.getFeeCoin;" +
                "show Canvas_freeCoin;wait 0.1;show AdsStateLogScript;show btnFreeCoin;wait 30;show btnFreeCoin;wait 60;show;press GuiFreeCoin.hideCanvas;show Canvas_freeCoin", "Stage_8");
            Assert.Contains("Text_defeat: DEFEAT", h.Output);
            // Reading the gold only from the text before the ad line gives the balance before the
            // reward, so gold plus reward must equal the coin saved at the end.
            int gold = StageTests.Last(h.Output.Substring(0, h.Output.IndexOf("ad rewardedVideoZone")), "goldText");
            Assert.Matches("Canvas_freeCoin at \\([^)]*\\) active", h.Output);
            Assert.Contains("canClaim : False", h.Output);
            Assert.Contains("Button not interactable", h.Output);
            // LastIndexOf limits the search to the last btnFreeCoin show, the one after the 30 s
            // wait.
            Assert.Contains("Button interactable", h.Output.Substring(h.Output.LastIndexOf("btnFreeCoin at")));
            int reward = StageTests.Last(h.Output, "coinText");
            Assert.InRange(reward, 800, 1999);                  // continent 2: _freecoin1 .. _freecoin2
            // The indexer reads es2.txt after the host process has exited, taking the text after
            // the first ':' of the key's line.
            Assert.Equal((gold + reward).ToString(), h["_currentCoin"]);
            Assert.Matches("Canvas_freeCoin at \\([^)]*\\) inactive", h.Output);
        }

        [Fact]
        public void VictoryFreeCoinAndShareBonusAddToEarnings()
        {
            var h = StageTests.AtStage(1).Run("wait 2;press TextGateCounter.setZeroToStart;wait 150;show;press GameManager.getFeeCoin;wait 40;show;press GuiFreeCoin.hideCanvas;show;" +
                "press SocialShareScript.shareIntentScreenShot;wait 0.1;show;press ShareBonusScript.hideCanvas;show getBonusObj;press SocialShareScript.PostFBScreenshot;wait 2.1;show", "Stage_1");
            Assert.Contains("Text_victory: VICTORY", h.Output);
            // Splitting on "in scene" and dropping the first piece gives one piece per bare show,
            // in command order. The pieces cover the victory, the state after the ad, after
            // closing its canvas, after the share and after the post.
            string[] shows = h.Output.Split("in scene").Skip(1).ToArray();
            int earned = StageTests.Last(shows[0], "victoryCoinText"), reward = StageTests.Last(shows[1], "coinText");
            Assert.InRange(reward, 1, 800);                     // continent 1: up to _freecoin1
            // For example, earnings of 500 and a reward of 300 must show 800 once the free-coin
            // canvas has closed.
            Assert.Equal(earned + reward, StageTests.Last(shows[2], "victoryCoinText"));
            Assert.Contains("share ", h.Output);
            int bonus = StageTests.Last(shows[3], "bonusCoinValueTxt");
            Assert.InRange(bonus, 800, 1999);
            Assert.Equal(earned + reward + bonus, StageTests.Last(shows[3], "victoryCoinText"));
            Assert.Matches("getBonusObj at \\([^)]*\\) inactive", h.Output);
            Assert.Contains("(via facebook.katana)", h.Output);
            Assert.Equal(StageTests.Last(shows[4], "victoryCoinText").ToString(), h["_currentCoin"]);
        }

        [Fact]
        public void AdScriptsShowAdsAndRewardOnFinish()
        {
            var t = new Host().Run("add FuncAdsBtn;wait 0.1;press FuncAdsBtn.chkReady;press FuncAdsBtn.showAds;wait 0.2", "Title");
            Assert.Contains("ready", t.Output);
            Assert.Contains("AdCallbackhandler() called.", t.Output);
            var h = StageTests.AtStage(1).Run("wait 1;press AdManager.ShowAd;wait 0.2;add OnLoadAdsScript;add InitAdsScript;wait 0.1;press OnLoadAdsScript.ShowAd;wait 0.2", "Stage_1");
            Assert.Contains("Ad Finished. Rewarding player...", h.Output);
            // The coin is read from the save file after the host exits, so a reward counts here
            // only once it has been written to the save.
            Assert.True(int.Parse(h["_currentCoin"]) > 10);
        }

        [Fact]
        public void TurretTurnsToAMonsterAndFiresShotsThatFollowIt()
        {
            // Thirty rounds of a 0.1 s wait with both shows sample the turret's sprite and its
            // shots over about 3 s.
            var h = StageTests.AtStage(1).Run("wait 2;add SpriteRotator;press TextGateCounter.setZeroToStart;wait 1.5;" +
                string.Concat(Enumerable.Repeat("wait 0.1;show SpriteRotator;show Fire(Clone);", 30)), "Stage_1");
            Assert.Matches("sprite=sprites\\[[1-7]\\]", h.Output);
            Assert.Matches("Fire\\(Clone\\) at \\([^)]*\\) active", h.Output);
        }
    }
}
