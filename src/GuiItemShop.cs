/*
 * Runs an item shop of ten items bought with coins, reading and writing ES2 storage. On enable and
 * start, updateDisplay reloads every cost and count into obscured fields. It then writes them,
 * with the gem and coin totals, to the shop labels and to the main menu's Text_gem and Text_coin
 * labels. buyItem maps a button index from 1 to 10 to that item's cost, then either opens the
 * not-enough-coin canvas or plays effects, adds one to the item's stored count and subtracts the
 * cost from the stored coins. When no GameManager is assigned, sounds come from the scene object
 * named LevelManager instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GuiItemShop : MonoBehaviour {
    AudioSource audio;
    public GameManager Game;

    public GameObject canvasNotEnoughCoin;

    public ParticleSystem currencyCoinFX;
    public ParticleSystem currencyGemFX;

    /// <summary>
    /// These are the shop's own totals; updateDisplay updates the main menu's labels alongside
    /// them.
    /// </summary>
    public Text currentGems;
    public Text currentGolds;
    public Text valueText1;
    public Text valueText2;
    public Text valueText3;
    public Text valueText4;
    public Text valueText5;
    public Text valueText6;
    public Text valueText7;
    public Text valueText8;
    public Text valueText9;
    public Text valueText10;
    public Text costText1;
    public Text costText2;
    public Text costText3;
    public Text costText4;
    public Text costText5;
    public Text costText6;
    public Text costText7;
    public Text costText8;
    public Text costText9;
    public Text costText10;

    /// <summary>
    /// Per-slot effects numbered 1 to 10 to match the buttons; playButtonFX plays one slot's pair.
    /// </summary>
    public ParticleSystem costFX1, costFX2, costFX3, costFX4, costFX5;
    public ParticleSystem costFX6, costFX7, costFX8, costFX9, costFX10;
    public ParticleSystem eaFX1, eaFX2, eaFX3, eaFX4, eaFX5;
    public ParticleSystem eaFX6, eaFX7, eaFX8, eaFX9, eaFX10;

    // item Cost from database
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _getTrapItemCost;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _getBombItemCost;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _getTntItemCost;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _getStoneItemCost;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _getFrostTimeItemCost;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _getHeal1ItemCost;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _getHeal2ItemCost;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _getPowerUpItemCost;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _getFeverItemCost;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _getDefenseItemCost;

    // item Count from database
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _getTrapItemCount;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _getBombItemCount;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _getTntItemCount;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _getStoneItemCount;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _getFrostTimeItemCount;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _getHeal1ItemCount;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _getHeal2ItemCount;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _getPowerUpItemCount;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _getFeverItemCount;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _getDefenseItemCount;

    // update UI display of Gui ItemShop
    public void updateDisplay() {
        // Costs and counts are read before any label is written, so updateValueText and
        // updateCostText show what storage held at this call.
        readItemCost();
        readItemsCount();
        currentGems.text = ES2.Load<int>("_currentGem").ToString();
        currentGolds.text = ES2.Load<int>("_currentCoin").ToString();
        // update MAIN MENU DISPLAY
        GameObject.Find("Text_gem").GetComponent<Text>().text = ES2.Load<int>("_currentGem").ToString();
        GameObject.Find("Text_coin").GetComponent<Text>().text = ES2.Load<int>("_currentCoin").ToString();

        updateValueText();
        updateCostText();
    }

    private void updateValueText() {
        valueText1.text = _getTrapItemCount.ToString();
        valueText2.text = _getBombItemCount.ToString();
        valueText3.text = _getTntItemCount.ToString();
        valueText4.text = _getStoneItemCount.ToString();
        valueText5.text = _getFrostTimeItemCount.ToString();
        valueText6.text = _getHeal1ItemCount.ToString();
        valueText7.text = _getHeal2ItemCount.ToString();
        valueText8.text = _getPowerUpItemCount.ToString();
        valueText9.text = _getFeverItemCount.ToString();
        valueText10.text = _getDefenseItemCount.ToString();
    }

    private void updateCostText() {
        costText1.text = _getTrapItemCost.ToString();
        costText2.text = _getBombItemCost.ToString();
        costText3.text = _getTntItemCost.ToString();
        costText4.text = _getStoneItemCost.ToString();
        costText5.text = _getFrostTimeItemCost.ToString();
        costText6.text = _getHeal1ItemCost.ToString();
        costText7.text = _getHeal2ItemCost.ToString();
        costText8.text = _getPowerUpItemCost.ToString();
        costText9.text = _getFeverItemCost.ToString();
        costText10.text = _getDefenseItemCost.ToString();
    }

    // hide item shop canvas
    public void hideCanvas() {
        // Sounds go through audio, which Start sets. With no GameManager, the button clip is
        // looked up on LevelManager on each call.
        if(Game == null) {
            audio.PlayOneShot(GameObject.Find("LevelManager").GetComponent<LevelManager>()._buttonSnd, 0.3f);
        } else {
            audio.PlayOneShot(Game._buttonSnd, 0.3f);
        }        
        this.gameObject.SetActive(false);
    }

    public void playBtnTapClickSound() {
        if (Game == null) {
            audio.PlayOneShot(GameObject.Find("LevelManager").GetComponent<LevelManager>()._buttonSnd, 0.3f);
        } else {
            audio.PlayOneShot(Game._buttonSnd, 0.3f);
        }
    }

    public void playButtonFX(int btnIndex) {
        // Indices 1 to 10 play that slot's cost and count effects plus the shared coin effect; any
        // other value only logs. The click sound at the end plays in every case.
        switch (btnIndex) {
            case 1 :
                costFX1.Play();
                currencyCoinFX.Play();
                eaFX1.Play();
                break;
            case 2 :
                costFX2.Play();
                currencyCoinFX.Play();
                eaFX2.Play();
                break;
            case 3 :
                costFX3.Play();
                currencyCoinFX.Play();
                eaFX3.Play();
                break;
            case 4 :
                costFX4.Play();
                currencyCoinFX.Play();
                eaFX4.Play();
                break;
            case 5 :
                costFX5.Play();
                currencyCoinFX.Play();
                eaFX5.Play();
                break;
            case 6 :
                costFX6.Play();
                currencyCoinFX.Play();
                eaFX6.Play();
                break;
            case 7 :
                costFX7.Play();
                currencyCoinFX.Play();
                eaFX7.Play();
                break;
            case 8 :
                costFX8.Play();
                currencyCoinFX.Play();
                eaFX8.Play();
                break;
            case 9 :
                costFX9.Play();
                currencyCoinFX.Play();
                eaFX9.Play();
                break;
            case 10 :
                costFX10.Play();
                currencyCoinFX.Play();
                eaFX10.Play();
                break;
            default :
                Debug.Log("btnIndex 가 없습니다.");
                break;
        }
        playBtnTapClickSound();
    }

    public void buyItem(int btnIndex) {
        int itemCost = 0;
        // Each index maps to one cost field, in the same order as the labels: 1 is trap and 10 is
        // defense.
        switch(btnIndex) {
            case 1:
                itemCost = _getTrapItemCost;
                break;
            case 2:
                itemCost = _getBombItemCost;
                break;
            case 3:
                itemCost = _getTntItemCost;
                break;
            case 4:
                itemCost = _getStoneItemCost;
                break;
            case 5:
                itemCost = _getFrostTimeItemCost;
                break;
            case 6:
                itemCost = _getHeal1ItemCost;
                break;
            case 7:
                itemCost = _getHeal2ItemCost;
                break;
            case 8:
                itemCost = _getPowerUpItemCost;
                break;
            case 9:
                itemCost = _getFeverItemCost;
                break;
            case 10:
                itemCost = _getDefenseItemCost;
                break;
            default :
                Debug.Log("버튼 인덱스를 찾을 수 없음.");
                break;
        }

        // The check is strict, so a player with exactly the cost can buy. With 300 coins and a
        // cost of 120, the purchase goes through and leaves 180. With 100 coins, the not-enough
        // canvas opens and nothing is saved.
        if (ES2.Load<int>("_currentCoin") < itemCost) {
            openCanvasNotEnoughCoin();
        }
        else {
            playButtonFX(btnIndex);
            if (Game == null) {
                audio.PlayOneShot(GameObject.Find("LevelManager").GetComponent<LevelManager>()._coinSnd, 2f);
            } else {
                audio.PlayOneShot(Game._coinSnd, 2f);
            }
            readItemsCount();
            // One is added to the stored count under the item's own key, and the label update
            // below reads it back through readItemsCount.
            switch (btnIndex) {
                case 1:
                    ES2.Save<int>(ES2.Load<int>("_itemTrap") + 1, "_itemTrap");
                    break;
                case 2:
                    ES2.Save<int>(ES2.Load<int>("_itemBomb") + 1, "_itemBomb");
                    break;
                case 3:
                    ES2.Save<int>(ES2.Load<int>("_itemTnt") + 1, "_itemTnt");
                    break;
                case 4:
                    ES2.Save<int>(ES2.Load<int>("_itemStone") + 1, "_itemStone");
                    break;
                case 5:
                    ES2.Save<int>(ES2.Load<int>("_itemFrostTime") + 1, "_itemFrostTime");
                    break;
                case 6:
                    ES2.Save<int>(ES2.Load<int>("_itemHeal1") + 1, "_itemHeal1");
                    break;
                case 7:
                    ES2.Save<int>(ES2.Load<int>("_itemHeal2") + 1, "_itemHeal2");
                    break;
                case 8:
                    ES2.Save<int>(ES2.Load<int>("_itemPowerUp") + 1, "_itemPowerUp");
                    break;
                case 9:
                    ES2.Save<int>(ES2.Load<int>("_itemFever") + 1, "_itemFever");
                    break;
                case 10:
                    ES2.Save<int>(ES2.Load<int>("_itemDefense") + 1, "_itemDefense");
                    break;
                default:
                    Debug.Log("버튼 인덱스를 찾을 수 없음.");
		            break;
            }
            readItemsCount();
            updateValueText();

            // Coins are reloaded from storage and reduced by the cost only after the item is
            // saved. updateDisplay then reloads all costs, counts and totals, including the main
            // menu labels.
            ES2.Save<int>(ES2.Load<int>("_currentCoin") - itemCost, "_currentCoin");
            updateDisplay();
        }
    }

    /// <summary>
    /// This plays the error sound and shows the warning canvas; no stored value changes.
    /// </summary>
    private void openCanvasNotEnoughCoin() {
        if (Game == null) {
            audio.PlayOneShot(GameObject.Find("LevelManager").GetComponent<LevelManager>()._errorSnd, 1f);
        } else {
            audio.PlayOneShot(Game._errorSnd, 1f);
        }
        canvasNotEnoughCoin.SetActive(true);
    }

    private void readItemCost() {
        // Each stored cost under a _cost key is copied into its obscured field. ObscuredInt
        // converts to and from int implicitly, which buyItem relies on when it reads these fields.
        _getTrapItemCost = ES2.Load<int>("_costTrap");
		_getBombItemCost = ES2.Load<int>("_costBomb");
		_getTntItemCost = ES2.Load<int>("_costTnt");
		_getStoneItemCost = ES2.Load<int>("_costStone");
		_getFrostTimeItemCost = ES2.Load<int>("_costFrostTime");
		_getHeal1ItemCost = ES2.Load<int>("_costHeal1");
		_getHeal2ItemCost = ES2.Load<int>("_costHeal2");
		_getPowerUpItemCost = ES2.Load<int>("_costPowerUp");
		_getFeverItemCost = ES2.Load<int>("_costFever");
		_getDefenseItemCost = ES2.Load<int>("_costDefense");
    }

    private void readItemsCount() {
        // Reads the ten stored counts under the _item keys that buyItem increments. It runs before
        // and after each purchase and on every updateDisplay.
        _getTrapItemCount = ES2.Load<int>("_itemTrap");
		_getBombItemCount = ES2.Load<int>("_itemBomb");
		_getTntItemCount = ES2.Load<int>("_itemTnt");
		_getStoneItemCount = ES2.Load<int>("_itemStone");
		_getFrostTimeItemCount = ES2.Load<int>("_itemFrostTime");
		_getHeal1ItemCount = ES2.Load<int>("_itemHeal1");
		_getHeal2ItemCount = ES2.Load<int>("_itemHeal2");
		_getPowerUpItemCount = ES2.Load<int>("_itemPowerUp");
		_getFeverItemCount = ES2.Load<int>("_itemFever");
		_getDefenseItemCount = ES2.Load<int>("_itemDefense");
    }

    void OnEnable() {
        // Unity calls OnEnable before Start on the first activation, so the first opening
        // refreshes twice; later openings refresh through this call alone.
        updateDisplay();
    }

    // Use this for initialization
    void Start () {
        // The AudioSource is chosen once: from the GameManager when one is assigned, otherwise
        // from the LevelManager object, matching the fallback the sound methods use.
        if(Game == null) {
            audio = GameObject.Find("LevelManager").GetComponent<AudioSource>();
		} else {
            audio = Game.GetComponent<AudioSource>();
		}
        updateDisplay();
    }
}
