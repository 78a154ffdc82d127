/*
 * Runs a two-tab currency shop panel. Tab 1 sells six gold tiers for gems, with amounts and gem
 * prices read from saved keys; tab 2 shows six gem packs priced from the Android in-app inventory
 * and starts a store purchase. updateDisplay is the hub: it reloads tier data, records the active
 * tab in tapNumber, restyles the tab buttons and rewrites every slot's icon, caption, amount and
 * price. OnEnable, Start and a completed gold purchase all call it, and buyCurrency acts on
 * whatever tab updateDisplay last set. Balances are read fresh from the "_currentGem" and
 * "_currentCoin" saves each time, never cached here.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class GuiCoinShop : MonoBehaviour
{
    public GameObject canvasBlockUi;

    /// <summary>
    /// Filled in Start, from the GameManager's AudioSource or from the "LevelManager" object's;
    /// every sound method uses it, so sounds need Start to have run first.
    /// </summary>
    AudioSource audio;
    /// <summary>
    /// When this is null, the sound methods and Start fall back to the scene object named
    /// "LevelManager".
    /// </summary>
    public GameManager Game;
    public GameObject canvasNotEnoughGem;
    public GameObject canvasUpgrade;
    public GameObject canvasItemShop;
    public ParticleSystem currencyCoinFX;
    public ParticleSystem currencyGemFX;

    [Space(10)]

    public Text currentGems;
    public Text currentGolds;
    [Space(10)]
    public Button btnTap1;
    public Button btnTap2;
    public Sprite sprTapOn;
    public Sprite sprTapOff;
    public Image tapBtnCoinIcon;
    public Image tapBtnGemIcon;
    public Sprite sprCoin;
    public Sprite sprGem;
    public Sprite sprDollar;
    public Sprite sprCoin1;
    public Sprite sprCoin2;
    public Sprite sprCoin3;
    public Sprite sprCoin4;
    public Sprite sprCoin5;
    public Sprite sprCoin6;
    public Sprite sprGem1;
    public Sprite sprGem2;
    public Sprite sprGem3;
    public Sprite sprGem4;
    public Sprite sprGem5;
    public Sprite sprGem6;

	public Image productIcon1;
    public Image productIcon2;
    public Image productIcon3;
    public Image productIcon4;
    public Image productIcon5;
    public Image productIcon6;

    public Text detailText1;
    public Text detailText2;
    public Text detailText3;
    public Text detailText4;
    public Text detailText5;
    public Text detailText6;

    public Text valueText1;
    public Text valueText2;
    public Text valueText3;
    public Text valueText4;
    public Text valueText5;
    public Text valueText6;
    public Image valueTextIcon1;
    public Image valueTextIcon2;
    public Image valueTextIcon3;
    public Image valueTextIcon4;
    public Image valueTextIcon5;
    public Image valueTextIcon6;

    public Text costText1;
    public Text costText2;
    public Text costText3;
    public Text costText4;
    public Text costText5;
    public Text costText6;
    public Image costTextIcon1;
    public Image costTextIcon2;
    public Image costTextIcon3;
    public Image costTextIcon4;
    public Image costTextIcon5;
    public Image costTextIcon6;

    public ParticleSystem costFX1;
    public ParticleSystem costFX2;
    public ParticleSystem costFX3;
    public ParticleSystem costFX4;
    public ParticleSystem costFX5;
    public ParticleSystem costFX6;

    /// <summary>
    /// Per-slot data for the six tiers, kept in anti-cheat obscured types; slot n of each group
    /// pairs with productIcon n, detailText n, valueText n and costText n.
    /// </summary>
    ObscuredInt _getCoinValue1;
    ObscuredInt _getCoinValue2;
    ObscuredInt _getCoinValue3;
    ObscuredInt _getCoinValue4;
    ObscuredInt _getCoinValue5;
    ObscuredInt _getCoinValue6;
    /// <summary>
    /// Gold-tier prices are counted in gems; buyCurrency checks and deducts them from
    /// "_currentGem".
    /// </summary>
    ObscuredInt _getCoinCost1;
    ObscuredInt _getCoinCost2;
    ObscuredInt _getCoinCost3;
    ObscuredInt _getCoinCost4;
    ObscuredInt _getCoinCost5;
    ObscuredInt _getCoinCost6;
    ObscuredInt _getGemValue1;
    ObscuredInt _getGemValue2;
    ObscuredInt _getGemValue3;
    ObscuredInt _getGemValue4;
    ObscuredInt _getGemValue5;
    ObscuredInt _getGemValue6;
    ObscuredFloat _getGemCost1;
    ObscuredFloat _getGemCost2;
    ObscuredFloat _getGemCost3;
    ObscuredFloat _getGemCost4;
    ObscuredFloat _getGemCost5;
    ObscuredFloat _getGemCost6;
    /// <summary>
    /// 1 selects the gold tab and 2 the gem tab; any other value makes updateDisplay and
    /// buyCurrency do nothing. It persists across disable/enable, so the panel reopens on the last
    /// tab.
    /// </summary>
    public int tapNumber = 1;

    /// <summary>
    /// Redraws the whole panel for the given tab and stores that tab in tapNumber; values other
    /// than 1 or 2 leave the panel and tapNumber unchanged.
    /// </summary>
    public void updateDisplay(int currencyType)
    {
        switch (currencyType)
        {
            case 1:
                // Must run before the captions below, because they format the _getCoin fields it
                // loads.
                readGoldValueNCost();
                tapNumber = 1;
                currentGems.text = ES2.Load<int>("_currentGem").ToString();
                currentGolds.text = ES2.Load<int>("_currentCoin").ToString();
                // Also pushes the balances to HUD texts found by the names "Text_gem" and
                // "Text_coin", so those objects must exist in the scene when the shop is drawn.
                GameObject.Find("Text_gem").GetComponent<Text>().text = ES2.Load<int>("_currentGem").ToString();
                GameObject.Find("Text_coin").GetComponent<Text>().text = ES2.Load<int>("_currentCoin").ToString();
                btnTap1.GetComponent<Image>().sprite = sprTapOn;
                btnTap2.GetComponent<Image>().sprite = sprTapOff;
                // The active tab's icon sits raised at y 27 and scaled 1.5, and the inactive one
                // at y 15 and scale 1; case 2 swaps these values.
                tapBtnCoinIcon.GetComponent<RectTransform>().localPosition = new Vector3(0f, 27f, 0f);
                tapBtnCoinIcon.GetComponent<RectTransform>().localScale = Vector3.one * 1.5f;
                tapBtnGemIcon.GetComponent<RectTransform>().localPosition = new Vector3(0f, 15f, 0f);
                tapBtnGemIcon.GetComponent<RectTransform>().localScale = Vector3.one;
                productIcon1.GetComponent<Image>().sprite = sprCoin1;
                productIcon2.GetComponent<Image>().sprite = sprCoin2;
                productIcon3.GetComponent<Image>().sprite = sprCoin3;
                productIcon4.GetComponent<Image>().sprite = sprCoin4;
                productIcon5.GetComponent<Image>().sprite = sprCoin5;
                productIcon6.GetComponent<Image>().sprite = sprCoin6;

                // The caption language follows Application.systemLanguage. The three Chinese enum
                // values share one text, and any language not listed gets the English caption.
                if (Application.systemLanguage == SystemLanguage.Korean)
                {
                    detailText1.text = _getCoinValue1.ToString() + "G 를 충전합니다.";
                    detailText2.text = _getCoinValue2.ToString() + "G 를 충전합니다.";
                    detailText3.text = _getCoinValue3.ToString() + "G 를 충전합니다.";
                    detailText4.text = _getCoinValue4.ToString() + "G 를 충전합니다.";
                    detailText5.text = _getCoinValue5.ToString() + "G 를 충전합니다.";
                    detailText6.text = _getCoinValue6.ToString() + "G 를 충전합니다.";
                }
                else if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    detailText1.text = _getCoinValue1.ToString() + "コインを充填します。";
                    detailText2.text = _getCoinValue2.ToString() + "コインを充填します。";
                    detailText3.text = _getCoinValue3.ToString() + "コインを充填します。";
                    detailText4.text = _getCoinValue4.ToString() + "コインを充填します。";
                    detailText5.text = _getCoinValue5.ToString() + "コインを充填します。";
                    detailText6.text = _getCoinValue6.ToString() + "コインを充填します。";
                }
                else if (Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional || Application.systemLanguage == SystemLanguage.Chinese)
                {
                    detailText1.text = "补充 " + _getCoinValue1.ToString() + "金币";
                    detailText2.text = "补充 " + _getCoinValue2.ToString() + "金币";
                    detailText3.text = "补充 " + _getCoinValue3.ToString() + "金币";
                    detailText4.text = "补充 " + _getCoinValue4.ToString() + "金币";
                    detailText5.text = "补充 " + _getCoinValue5.ToString() + "金币";
                    detailText6.text = "补充 " + _getCoinValue6.ToString() + "金币";
                }
                else
                {
                    detailText1.text = "Buy " + _getCoinValue1.ToString() + "Gold";
                    detailText2.text = "Buy " + _getCoinValue2.ToString() + "Gold";
                    detailText3.text = "Buy " + _getCoinValue3.ToString() + "Gold";
                    detailText4.text = "Buy " + _getCoinValue4.ToString() + "Gold";
                    detailText5.text = "Buy " + _getCoinValue5.ToString() + "Gold";
                    detailText6.text = "Buy " + _getCoinValue6.ToString() + "Gold";
                }

                // The amount label is the number plus a unit, e.g. a saved tier of 500 shows "500
                // G".
                valueText1.text = _getCoinValue1.ToString() + " G";
                valueText2.text = _getCoinValue2.ToString() + " G";
                valueText3.text = _getCoinValue3.ToString() + " G";
                valueText4.text = _getCoinValue4.ToString() + " G";
                valueText5.text = _getCoinValue5.ToString() + " G";
                valueText6.text = _getCoinValue6.ToString() + " G";
                valueTextIcon1.GetComponent<Image>().sprite = sprCoin;
                valueTextIcon2.GetComponent<Image>().sprite = sprCoin;
                valueTextIcon3.GetComponent<Image>().sprite = sprCoin;
                valueTextIcon4.GetComponent<Image>().sprite = sprCoin;
                valueTextIcon5.GetComponent<Image>().sprite = sprCoin;
                valueTextIcon6.GetComponent<Image>().sprite = sprCoin;
                // A right offset of -77 leaves room beside the price for the gem icon that
                // resetCostTextPos turns on for tab 1; the gem tab uses -10 with the icons hidden.
                resetCostTextPos(costText1, -77f, currencyType);
                resetCostTextPos(costText2, -77f, currencyType);
                resetCostTextPos(costText3, -77f, currencyType);
                resetCostTextPos(costText4, -77f, currencyType);
                resetCostTextPos(costText5, -77f, currencyType);
                resetCostTextPos(costText6, -77f, currencyType);
                // Prices on this tab are plain gem counts, matching the amount buyCurrency
                // deducts.
                costText1.text = _getCoinCost1.ToString();
                costText2.text = _getCoinCost2.ToString();
                costText3.text = _getCoinCost3.ToString();
                costText4.text = _getCoinCost4.ToString();
                costText5.text = _getCoinCost5.ToString();
                costText6.text = _getCoinCost6.ToString();
                break;
            case 2:
                // Loads only the pack sizes; the prices shown for this tab come from the store
                // inventory instead.
                readGemValueNCost();
                tapNumber = 2;
                currentGems.text = ES2.Load<int>("_currentGem").ToString();
                currentGolds.text = ES2.Load<int>("_currentCoin").ToString();
                GameObject.Find("Text_gem").GetComponent<Text>().text = ES2.Load<int>("_currentGem").ToString();
                GameObject.Find("Text_coin").GetComponent<Text>().text = ES2.Load<int>("_currentCoin").ToString();
                btnTap1.GetComponent<Image>().sprite = sprTapOff;
                btnTap2.GetComponent<Image>().sprite = sprTapOn;
                tapBtnCoinIcon.GetComponent<RectTransform>().localPosition = new Vector3(0f, 15f, 0f);
                tapBtnCoinIcon.GetComponent<RectTransform>().localScale = Vector3.one;
                tapBtnGemIcon.GetComponent<RectTransform>().localPosition = new Vector3(0f, 27f, 0f);
                tapBtnGemIcon.GetComponent<RectTransform>().localScale = Vector3.one * 1.5f;
                productIcon1.GetComponent<Image>().sprite = sprGem1;
                productIcon2.GetComponent<Image>().sprite = sprGem2;
                productIcon3.GetComponent<Image>().sprite = sprGem3;
                productIcon4.GetComponent<Image>().sprite = sprGem4;
                productIcon5.GetComponent<Image>().sprite = sprGem5;
                productIcon6.GetComponent<Image>().sprite = sprGem6;
                if (Application.systemLanguage == SystemLanguage.Korean)
                {
                    detailText1.text = _getGemValue1.ToString() + "Gem 을 충전합니다.";
                    detailText2.text = _getGemValue2.ToString() + "Gem 을 충전합니다.";
                    detailText3.text = _getGemValue3.ToString() + "Gem 을 충전합니다.";
                    detailText4.text = _getGemValue4.ToString() + "Gem 을 충전합니다.";
                    detailText5.text = _getGemValue5.ToString() + "Gem 을 충전합니다.";
                    detailText6.text = _getGemValue6.ToString() + "Gem 을 충전합니다.";
                }
                else if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    detailText1.text = _getGemValue1.ToString() + "ジェムを充填します。";
                    detailText2.text = _getGemValue2.ToString() + "ジェムを充填します。";
                    detailText3.text = _getGemValue3.ToString() + "ジェムを充填します。";
                    detailText4.text = _getGemValue4.ToString() + "ジェムを充填します。";
                    detailText5.text = _getGemValue5.ToString() + "ジェムを充填します。";
                    detailText6.text = _getGemValue6.ToString() + "ジェムを充填します。";
                }
                else if (Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional || Application.systemLanguage == SystemLanguage.Chinese)
                {
                    detailText1.text = "补充 " + _getGemValue1.ToString() + "钻石";
                    detailText2.text = "补充 " + _getGemValue2.ToString() + "钻石";
                    detailText3.text = "补充 " + _getGemValue3.ToString() + "钻石";
                    detailText4.text = "补充 " + _getGemValue4.ToString() + "钻石";
                    detailText5.text = "补充 " + _getGemValue5.ToString() + "钻石";
                    detailText6.text = "补充 " + _getGemValue6.ToString() + "钻石";
                }
                else
                {
                    detailText1.text = "Buy " + _getGemValue1.ToString() + "Gem";
                    detailText2.text = "Buy " + _getGemValue2.ToString() + "Gem";
                    detailText3.text = "Buy " + _getGemValue3.ToString() + "Gem";
                    detailText4.text = "Buy " + _getGemValue4.ToString() + "Gem";
                    detailText5.text = "Buy " + _getGemValue5.ToString() + "Gem";
                    detailText6.text = "Buy " + _getGemValue6.ToString() + "Gem";
                }
                valueText1.text = _getGemValue1.ToString() + " Gem";
                valueText2.text = _getGemValue2.ToString() + " Gem";
                valueText3.text = _getGemValue3.ToString() + " Gem";
                valueText4.text = _getGemValue4.ToString() + " Gem";
                valueText5.text = _getGemValue5.ToString() + " Gem";
                valueText6.text = _getGemValue6.ToString() + " Gem";
                valueTextIcon1.GetComponent<Image>().sprite = sprGem;
                valueTextIcon2.GetComponent<Image>().sprite = sprGem;
                valueTextIcon3.GetComponent<Image>().sprite = sprGem;
                valueTextIcon4.GetComponent<Image>().sprite = sprGem;
                valueTextIcon5.GetComponent<Image>().sprite = sprGem;
                valueTextIcon6.GetComponent<Image>().sprite = sprGem;
                resetCostTextPos(costText1, -10f, currencyType);
                resetCostTextPos(costText2, -10f, currencyType);
                resetCostTextPos(costText3, -10f, currencyType);
                resetCostTextPos(costText4, -10f, currencyType);
                resetCostTextPos(costText5, -10f, currencyType);
                resetCostTextPos(costText6, -10f, currencyType);
                // Slot n shows the store price string for product id "gemproc0n"; buyCurrency
                // purchases the same ids by slot, so the two lists must stay in the same order.
                costText1.text = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("gemproc01").price;
                costText2.text = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("gemproc02").price;
                costText3.text = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("gemproc03").price;
                costText4.text = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("gemproc04").price;
                costText5.text = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("gemproc05").price;
                costText6.text = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("gemproc06").price;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Sets how far the right edge of one cost text sits from its anchor and shows all six cost
    /// icons for tab 1 or hides them for any other tab. It is called once per slot, so the icons
    /// are set six times per redraw with the same result.
    /// </summary>
    void resetCostTextPos(Text costText, float newCostPosX, int tapNum)
    {
        if (tapNum == 1)
        {
            costTextIcon1.gameObject.SetActive(true);
            costTextIcon2.gameObject.SetActive(true);
            costTextIcon3.gameObject.SetActive(true);
            costTextIcon4.gameObject.SetActive(true);
            costTextIcon5.gameObject.SetActive(true);
            costTextIcon6.gameObject.SetActive(true);
        }
        else
        {
            costTextIcon1.gameObject.SetActive(false);
            costTextIcon2.gameObject.SetActive(false);
            costTextIcon3.gameObject.SetActive(false);
            costTextIcon4.gameObject.SetActive(false);
            costTextIcon5.gameObject.SetActive(false);
            costTextIcon6.gameObject.SetActive(false);
        }

        // offsetMax is a Vector2 property, so the value is copied out, changed and written back;
        // only x changes, e.g. (-5, 0) becomes (-77, 0) while y keeps its value.
        Vector2 posValue = costText.GetComponent<RectTransform>().offsetMax;
        posValue.x = newCostPosX;
        costText.GetComponent<RectTransform>().offsetMax = posValue;
    }
    /// <summary>
    /// Closes the shop after first refreshing whatever else shows balances, so purchases made here
    /// are reflected elsewhere.
    /// </summary>
    public void hideCanvas()
    {
        if (Game == null)
        {
            audio.PlayOneShot(GameObject.Find("LevelManager").GetComponent<LevelManager>()._buttonSnd, 0.3f);
        }
        else
        {
            audio.PlayOneShot(Game._buttonSnd, 0.3f);
        }

        // Only panels that are currently open are refreshed; the upgrade panel redraws its stats
        // for the knight it already has selected.
        if (canvasUpgrade.gameObject.activeSelf)
        {
            canvasUpgrade.GetComponent<GuiUpgrade>().updateDisplayStats(canvasUpgrade.GetComponent<GuiUpgrade>().selectedKnightNumber);
        }

        if (canvasItemShop.gameObject.activeSelf)
        {
            canvasItemShop.GetComponent<GuiItemShop>().updateDisplay();
        }

        // The HUD gem and gold texts are rewritten from the saved balances only when a
        // "LevelManager" object exists in the scene.
        if (GameObject.Find("LevelManager") != null)
        {
            GameObject.Find("LevelManager").GetComponent<LevelManager>().gemText.text = ES2.Load<int>("_currentGem").ToString();
            GameObject.Find("LevelManager").GetComponent<LevelManager>().goldText.text = ES2.Load<int>("_currentCoin").ToString();
        }

        // Deactivating the panel means the next activation goes through OnEnable, which redraws
        // it.
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Loads the six gold amounts and their six gem prices; slot n reads the keys "_goldItem" and
    /// "_goldItemCost" with suffix n.
    /// </summary>
    void readGoldValueNCost()
    {
        _getCoinValue1 = ES2.Load<int>("_goldItem1");
        _getCoinValue2 = ES2.Load<int>("_goldItem2");
        _getCoinValue3 = ES2.Load<int>("_goldItem3");
        _getCoinValue4 = ES2.Load<int>("_goldItem4");
        _getCoinValue5 = ES2.Load<int>("_goldItem5");
        _getCoinValue6 = ES2.Load<int>("_goldItem6");

        _getCoinCost1 = ES2.Load<int>("_goldItemCost1");
        _getCoinCost2 = ES2.Load<int>("_goldItemCost2");
        _getCoinCost3 = ES2.Load<int>("_goldItemCost3");
        _getCoinCost4 = ES2.Load<int>("_goldItemCost4");
        _getCoinCost5 = ES2.Load<int>("_goldItemCost5");
        _getCoinCost6 = ES2.Load<int>("_goldItemCost6");
    }
    /// <summary>
    /// Loads the six gem pack sizes from "_gemItem1" to "_gemItem6"; gem prices are not loaded
    /// here.
    /// </summary>
    void readGemValueNCost()
    {
        _getGemValue1 = ES2.Load<int>("_gemItem1");
        _getGemValue2 = ES2.Load<int>("_gemItem2");
        _getGemValue3 = ES2.Load<int>("_gemItem3");
        _getGemValue4 = ES2.Load<int>("_gemItem4");
        _getGemValue5 = ES2.Load<int>("_gemItem5");
        _getGemValue6 = ES2.Load<int>("_gemItem6");
    }
    /// <summary>
    /// Plays the shared button sound at volume 0.3, taking the clip from GameManager or, without
    /// one, from LevelManager.
    /// </summary>
    public void playBtnTapClickSound()
    {
        if (Game == null)
        {
            audio.PlayOneShot(GameObject.Find("LevelManager").GetComponent<LevelManager>()._buttonSnd, 0.3f);
        }
        else
        {
            audio.PlayOneShot(Game._buttonSnd, 0.3f);
        }
    }
    /// <summary>
    /// Plays the particle effect of the pressed slot and then the click sound. The gem-currency
    /// effect also plays on any tab except 2, e.g. playButtonFX(3, 1) plays costFX3 and
    /// currencyGemFX. An index outside 1 to 6 plays only the sound.
    /// </summary>
    public void playButtonFX(int btnIndex, int tapNum)
    {
        switch (btnIndex)
        {
            case 1:
                costFX1.Play();

                if (tapNum != 2)
                {
                    currencyGemFX.Play();
                }
                break;
            case 2:
                costFX2.Play();

                if (tapNum != 2)
                {
                    currencyGemFX.Play();
                }
                break;
            case 3:
                costFX3.Play();

                if (tapNum != 2)
                {
                    currencyGemFX.Play();
                }
                break;
            case 4:
                costFX4.Play();

                if (tapNum != 2)
                {
                    currencyGemFX.Play();
                }
                break;
            case 5:
                costFX5.Play();

                if (tapNum != 2)
                {
                    currencyGemFX.Play();
                }
                break;
            case 6:
                costFX6.Play();

                if (tapNum != 2)
                {
                    currencyGemFX.Play();
                }
                break;
            default:
                break;
        }
        playBtnTapClickSound();
    }
    /// <summary>
    /// Handles a slot press for the tab in tapNumber. On the gold tab it trades gems for coins in
    /// the save data; on the gem tab it starts a store purchase.
    /// </summary>
    public void buyCurrency(int btnIndex)
    {
        switch (tapNumber)
        {
            case 1:
                // Both values start at 0, so an index outside 1 to 6 passes the gem check below
                // and saves the balances unchanged.
                int valueToBuy = 0;
                int costToBuy = 0;
                switch (btnIndex)
                {
                    case 1:
                        valueToBuy = _getCoinValue1;
                        costToBuy = _getCoinCost1;
                        break;
                    case 2:
                        valueToBuy = _getCoinValue2;
                        costToBuy = _getCoinCost2;
                        break;
                    case 3:
                        valueToBuy = _getCoinValue3;
                        costToBuy = _getCoinCost3;
                        break;
                    case 4:
                        valueToBuy = _getCoinValue4;
                        costToBuy = _getCoinCost4;
                        break;
                    case 5:
                        valueToBuy = _getCoinValue5;
                        costToBuy = _getCoinCost5;
                        break;
                    case 6:
                        valueToBuy = _getCoinValue6;
                        costToBuy = _getCoinCost6;
                        break;
                    default:
                        break;
                }

                // A balance equal to the price is enough. E.g. with 120 gems and a cost of 100,
                // the purchase goes through and leaves 20 gems.
                if (ES2.Load<int>("_currentGem") < costToBuy)
                {
                    openCanvasNotEnoughGem();
                }
                else
                {
                    // Effects play only on the success branch; a shortfall gets the error path in
                    // openCanvasNotEnoughGem instead.
                    playButtonFX(btnIndex, tapNumber);

                    int actualCoins = valueToBuy;
                    // Each balance is reloaded just before its save, so the coin credit and the
                    // gem debit are separate read-modify-write steps on their own keys.
                    ES2.Save<int>(ES2.Load<int>("_currentCoin") + actualCoins, "_currentCoin");

                    int actualGems = costToBuy;
                    ES2.Save<int>(ES2.Load<int>("_currentGem") - actualGems, "_currentGem");
                    // The redraw rereads both balances from the saves, so every label shows the
                    // post-purchase values.
                    updateDisplay(tapNumber);
                }
                break;
            case 2:
                int valueToBuy2 = 0;
                // Gems are not credited here: this branch only hands the product id for the slot
                // to InAppScript.purchase.
                switch (btnIndex)
                {
                    case 1:
                        valueToBuy2 = _getGemValue1;
                        InAppScript.purchase("gemproc01");
                        break;
                    case 2:
                        valueToBuy2 = _getGemValue2;
                        InAppScript.purchase("gemproc02");
                        break;
                    case 3:
                        valueToBuy2 = _getGemValue3;
                        InAppScript.purchase("gemproc03");
                        break;
                    case 4:
                        valueToBuy2 = _getGemValue4;
                        InAppScript.purchase("gemproc04");
                        break;
                    case 5:
                        valueToBuy2 = _getGemValue5;
                        InAppScript.purchase("gemproc05");
                        break;
                    case 6:
                        valueToBuy2 = _getGemValue6;
                        InAppScript.purchase("gemproc06");
                        break;
                    default:
                        break;
                }
                // The effects play right after the purchase call, before any result of it is known
                // in this method.
                playButtonFX(btnIndex, tapNumber);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Signals a gem shortfall and opens the not-enough-gem panel. With a GameManager it plays the
    /// error clip at full volume; without one it plays LevelManager's button clip at 0.3.
    /// </summary>
    void openCanvasNotEnoughGem()
    {
        if (Game == null)
        {
            audio.PlayOneShot(GameObject.Find("LevelManager").GetComponent<LevelManager>()._buttonSnd, 0.3f);
        }
        else
        {
            audio.PlayOneShot(Game._errorSnd, 1f);
        }
        canvasNotEnoughGem.SetActive(true);
    }
    /// <summary>
    /// Redraws every time the panel is shown, on the tab stored in tapNumber, so balances changed
    /// elsewhere are current.
    /// </summary>
    void OnEnable()
    {
        updateDisplay(tapNumber);
    }
    /// <summary>
    /// Resolves the audio source before anything can play a sound, then redraws. On the first
    /// activation OnEnable has already drawn once, so the panel is drawn twice.
    /// </summary>
    void Start()
    {
        if (Game == null)
        {
            audio = GameObject.Find("LevelManager").GetComponent<AudioSource>();
        }
        else
        {
            audio = Game.GetComponent<AudioSource>();
        }
        updateDisplay(tapNumber);
    }
}
