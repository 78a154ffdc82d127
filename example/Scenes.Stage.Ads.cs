// The scene table, Stage_N: what the free-coin and share windows reach for besides what
// Build_Stage_ wires: the ads manager (it initialises Unity Ads on Awake; its reward goes to the
// free-coin panel), and the victory window's share window (share buttons, then the bonus panel).
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        static void StageAds(GameManager game)
        {
            Obj("AdManager").With<AdManager>(a => a.guiFreeCoinObj = game.guiFreeCoin);
            GuiVictory victory = game.guiVictory.GetComponent<GuiVictory>();
            GameObject share = victory.ShareWindow, buttons = Ui("snsBtnObj", share), bonus = Ui("getBonusObj", share, false);
            foreach (string b in new[] { "btnShare", "btnFacebook", "btnTwitter", "btnInstagram" }) Btn(b, buttons);
            Label("Text_bonus", bonus, "SHARE BONUS");
            Text value = Label("bonusCoinValueTxt", bonus, "0");
            bonus.With<ShareBonusScript>(s => s.socialShareObj = share);
            share.With<SocialShareScript>(s =>
            {
                s.Game = game; s.snsBtnObj = buttons; s.getBonusObj = bonus;
                s.bonusCoinValueTxt = value; s.victoryWinCoinTxt = victory.coinText.GetComponent<Text>();
            });
        }
    }
}
