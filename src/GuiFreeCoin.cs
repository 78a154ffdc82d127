/*
 * Runs a rewarded-ad panel that grants a random coin bonus. Enabling the panel calls initValues,
 * which resets the bonus and shows a waiting label. ShowAd plays the ad and passes its result to
 * AdCallbackhandler, which calls getFreeCoins only when the ad finished. getFreeCoins picks the
 * bonus from a range set by the active continental flag, adds it to the stored coin total at once,
 * and starts showCoins to count the label up before fireworks. hideCanvas adds the bonus to the
 * victory panel's coin label when that panel is open, then resets and hides the panel.
 */
using UnityEngine.UI;
using UnityEngine.Advertisements;

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GuiFreeCoin : MonoBehaviour {
	
	public GameObject UIElementObj;
	AudioSource audio;
	public GameManager Game;
	
	public GameObject closeBtn;
	public GameObject guiFreeCoinObj;
    public GameObject guiVictory;

    public Text coinText;
    public Text coinDetailText;
    public ParticleSystem fireWorksFX;

	//virtual currency amount
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt freeCoinValue = 0;	
	/// <summary>
	/// Divisor for the count-up step, which is computed from the bonus.
	/// With a 2,000 bonus the step is 2000 / 50 = 40 coins per tick.
	/// </summary>
	private int currencyIncreaseFactor = 50;

    public void hideCanvas() {
        // The bonus is added to the victory label before initValues runs, because initValues sets
        // freeCoinValue back to 0. The victory label must hold a plain integer, or int.Parse
        // throws.
        audio.PlayOneShot(Game._buttonSnd, 0.3f);
        if (guiVictory.activeSelf)
        {
            guiVictory.GetComponent<GuiVictory>().coinText.GetComponent<Text>().text = (int.Parse(guiVictory.GetComponent<GuiVictory>().coinText.GetComponent<Text>().text) + (int)freeCoinValue).ToString();
        }
        initValues();
        gameObject.SetActive(false);
    }
    public void getFreeCoins() {
        // The label is reset to a number first because showCoins parses this text on every tick,
        // and it would fail on the waiting label that initValues left there.
        coinText.GetComponent<Text>().text = "0";
        // Random.Range with ints excludes its upper bound, so each tier yields values from its
        // lower stored key up to one less than its upper key. If no continental flag is set,
        // freeCoinValue keeps its current value, which is 0 after initValues.
        if (Game.isContinental1) {
            freeCoinValue =  UnityEngine.Random.Range(500, ES2.Load<int>("_freecoin1"));
        } else if(Game.isContinental2) {
            freeCoinValue = UnityEngine.Random.Range(ES2.Load<int>("_freecoin1"), ES2.Load<int>("_freecoin2"));
        } else if(Game.isContinental3) {
            freeCoinValue = UnityEngine.Random.Range(ES2.Load<int>("_freecoin2"), ES2.Load<int>("_freecoin3"));
        } else if (Game.isContinental4 || Game.isContinental5) {
            freeCoinValue = UnityEngine.Random.Range(ES2.Load<int>("_freecoin3"), ES2.Load<int>("_freecoin4"));
        }

        int coinValue = freeCoinValue;
        // The bonus reaches the stored coin total here, before any animation; showCoins only
        // changes what the label shows.
        ES2.Save<int>(ES2.Load<int>("_currentCoin") + coinValue, "_currentCoin");
        StartCoroutine("showCoins");
    }

    private void showFireWorks() {
        fireWorksFX.Play();
        audio.PlayOneShot(Game._gemSnd, 1f);
    }

    IEnumerator showCoins() {
        yield return new WaitForSeconds(0.05f);
        int getCoins = int.Parse(Game.goldText.text);
        // The step is the bonus over currencyIncreaseFactor, rounded up, so the count-up takes
        // about currencyIncreaseFactor ticks whatever the gold total; a step of 0 is raised to 1.
        int coinIncreasementValue = ((int)Mathf.Ceil(freeCoinValue / (float)currencyIncreaseFactor));
        if(coinIncreasementValue == 0) {
            coinIncreasementValue = 1;
        }
        int i = 0;
        int curGold = 0;
        // The loop runs until the label reaches the bonus, and the last step is clamped. With a
        // bonus of 2,010 the step is 41, so 49 ticks reach 2,009 and the 50th stops at 2,010,
        // about 1.5 seconds at 0.03 s per tick. A bonus of 0 skips the loop and goes straight to
        // the fireworks.
        while (int.Parse(coinText.GetComponent<Text>().text) < freeCoinValue) {
            int getGold = freeCoinValue;
            curGold += coinIncreasementValue;
            if(curGold > getGold) {
                curGold = getGold;
            }
            coinText.GetComponent<Text>().text = curGold.ToString();
            if (i % 1 == 0) {
                audio.PlayOneShot(Game._coinSnd, 1.5f);
            }
            i++;
            yield return new WaitForSeconds(0.03f);
        }
        showFireWorks();
    }

    private void initValues() {
        // This method runs on every enable and from hideCanvas. It is the only place audio is
        // assigned, so hideCanvas relies on OnEnable having run first.
        audio = Game.GetComponent<AudioSource>();
        freeCoinValue = 0;
        coinText.GetComponent<Text>().text = "0";
        // The "0" set above is replaced by a waiting label chosen by system language, with English
        // as the fallback.
        if (Application.systemLanguage == SystemLanguage.Korean) {
            coinText.GetComponent<Text>().text = "광고 대기";
        }
        else if(Application.systemLanguage == SystemLanguage.Japanese) {
            coinText.GetComponent<Text>().text = "広告待機";
        }
        else if(Application.systemLanguage == SystemLanguage.Chinese ||
            Application.systemLanguage == SystemLanguage.ChineseSimplified ||
            Application.systemLanguage == SystemLanguage.ChineseTraditional) {
            coinText.GetComponent<Text>().text = "广告植入";
        }
        else {
            coinText.GetComponent<Text>().text = "Loading an ad";
        }
        coinDetailText.gameObject.SetActive(false);
        closeBtn.SetActive(false);
    }

    private void OnEnable() {
        initValues();
    }

    public void ShowAd() {
        string zone = "rewardedVideoZone";
        if (zone == string.Empty) {
            zone = null;
        }
        var options = new ShowOptions();
        options.resultCallback = AdCallbackhandler;
        // When no ad is ready, nothing is shown and the panel keeps its waiting label with the
        // close button hidden.
        if (Advertisement.isReady(zone)) {
            Advertisement.Show(zone, options);
        } 
    }

    private void AdCallbackhandler(ShowResult result) {
        // Only Finished grants coins. Each of the three results reveals the close button so the
        // player can leave the panel.
        switch (result) {
            case ShowResult.Finished:
                coinDetailText.gameObject.SetActive(true);
                closeBtn.SetActive(true);
                getFreeCoins();
                break;
            case ShowResult.Skipped:
                coinText.GetComponent<Text>().text = "Ad skipped";
                closeBtn.SetActive(true);
                break;
            case ShowResult.Failed:
                if (Application.systemLanguage == SystemLanguage.Korean) {
                    coinText.GetComponent<Text>().text = "광고 없음";
                }
                else if(Application.systemLanguage == SystemLanguage.Japanese) {
                    coinText.GetComponent<Text>().text = "広告無し";
                }
                else if (Application.systemLanguage == SystemLanguage.Chinese ||
                    Application.systemLanguage == SystemLanguage.ChineseSimplified ||
                    Application.systemLanguage == SystemLanguage.ChineseTraditional) {
                    coinText.GetComponent<Text>().text = "无广告";
                }
                else {
                    coinText.GetComponent<Text>().text = "No ad available";
                }
                closeBtn.SetActive(true);
                break;
        }
    }
}
