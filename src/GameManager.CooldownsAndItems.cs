/*
 * Runs the skill cooldown overlays, the item box and item use, and a set of object pools for
 * damage text and particle effects, all as part of the shared GameManager. A cooldown is a
 * coroutine keyed on the overlay object's tag: it locks the matching knight's skill flag, shrinks
 * the overlay over the given time, then unlocks the skill and restores its icon. Selecting an item
 * first checks its stored count. Placeable items are then held in selectedItem, while instant
 * items are spent at once through reduceCountItem and applied to the active players or to every
 * enemy. Item counts live in fields, are saved on each decrement and are mirrored into text labels
 * and dimmed icons. Each pool getter returns an inactive object if it finds one, can grow if
 * allowed, and otherwise recycles objects in turn through its own cursor field.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using ArabicSupport;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

	public partial class GameManager : MonoBehaviour {


/// <summary>
/// Coroutine to start with StartCoroutine. The bkBox tag picks the knight (1 to 3) and the skill
/// slot (1 or 2). The matching isDisabledKnightN_magicM flag stays true for the whole animation.
/// The shared BtnMagic1 or BtnMagic2 button gets the unselected sprite at once, whichever knight is
/// currently selected. An overlay with any other tag still animates and plays the recover sound,
/// but changes no flags or sprites.
/// </summary>
public IEnumerator scaleBlackBoxKnight1(GameObject bkBox, float spawnTime){
if (bkBox.tag == "blackBox1_knight1") {
	isDisabledKnight1_magic1 = true;
	BtnMagic1.image.sprite = buttonbg_skill;
} else if (bkBox.tag == "blackBox2_knight1") {
	isDisabledKnight1_magic2 = true;
	BtnMagic2.image.sprite = buttonbg_skill;
} else if (bkBox.tag == "blackBox1_knight2") {
	isDisabledKnight2_magic1 = true;
	BtnMagic1.image.sprite = buttonbg_skill;
} else if (bkBox.tag == "blackBox2_knight2") {
	isDisabledKnight2_magic2 = true;
	BtnMagic2.image.sprite = buttonbg_skill;
} else if (bkBox.tag == "blackBox1_knight3") {
	isDisabledKnight3_magic1 = true;
	BtnMagic1.image.sprite = buttonbg_skill;
} else if (bkBox.tag == "blackBox2_knight3") {
	isDisabledKnight3_magic2 = true;
	BtnMagic2.image.sprite = buttonbg_skill;
}
			// The box is shown before its scale is read, and start is kept so it can be put back
			// afterwards; only the y axis shrinks, while x and z stay as they were.
			bkBox.SetActive (true);
			var start = bkBox.transform.localScale;
			var end = new Vector3 (start.x, 0, start.z);

			// The do-while sets the scale before the first yield, with t = 0 giving full height,
			// so the body runs at least once. Each frame then adds deltaTime. Example with
			// spawnTime 4: after about 1 s the y scale is 0.75 of start, and after 3 s it is 0.25.
			var dTime = 0f;
			do {
				bkBox.transform.localScale = Vector3.Lerp (start, end, dTime / spawnTime);
				yield return null;
				dTime += Time.deltaTime;
			} while (dTime < spawnTime);

			// The box is hidden first and its scale is restored after, so the same object starts
			// at full height the next time this coroutine runs on it.
			bkBox.SetActive (false);
			bkBox.transform.localScale = start;

	// Unlocking mirrors the locking branch: it clears the flag and makes the small skill icon
	// fully opaque again. The shared button only gets the selected sprite and light effect if the
	// selected knight's tag matches this overlay's knight, for example "player2" for a knight2
	// tag.
	if (bkBox.tag == "blackBox1_knight1") {
		isDisabledKnight1_magic1 = false;
		small_skill1_1.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
		if(selectedKnight != null && selectedKnight.tag == "player1"){
			BtnMagic1.image.sprite = buttonbg_skill_selected;
			lightFX1.Play ();
		}
	} else if (bkBox.tag == "blackBox2_knight1") {
		isDisabledKnight1_magic2 = false;
		small_skill1_2.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
		if(selectedKnight != null && selectedKnight.tag == "player1"){
			BtnMagic2.image.sprite = buttonbg_skill_selected;
			lightFX2.Play ();
		}
	} else if (bkBox.tag == "blackBox1_knight2") {
		isDisabledKnight2_magic1 = false;
		small_skill2_1.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
		if(selectedKnight != null && selectedKnight.tag == "player2"){
			BtnMagic1.image.sprite = buttonbg_skill_selected;
			lightFX1.Play ();
		}
	} else if (bkBox.tag == "blackBox2_knight2") {
		isDisabledKnight2_magic2 = false;
		small_skill2_2.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
		if(selectedKnight != null && selectedKnight.tag == "player2"){
			BtnMagic2.image.sprite = buttonbg_skill_selected;
			lightFX2.Play ();
		}
	} else if (bkBox.tag == "blackBox1_knight3") {
		isDisabledKnight3_magic1 = false;
		small_skill3_1.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
		if(selectedKnight != null && selectedKnight.tag == "player3"){
			BtnMagic1.image.sprite = buttonbg_skill_selected;
			lightFX1.Play ();
		}
	} else if (bkBox.tag == "blackBox2_knight3") {
		isDisabledKnight3_magic2 = false;
		small_skill3_2.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
		if(selectedKnight != null && selectedKnight.tag == "player3"){
			BtnMagic2.image.sprite = buttonbg_skill_selected;
			lightFX2.Play ();
		}
	}

	// Plays after every cooldown, including one with an unrecognised tag.
	audio.PlayOneShot(_recoverMagic, 1.5f);
}

/// <summary>
/// Toggles the item box using isOpenedItemBox. Opening drops any pending placeable item choice,
/// hides the close button, and resets the icon to its default scale of 250 with the minus sprite.
/// Closing only swaps the sprite back to plus and hides the box, leaving selectedItem as it was.
/// </summary>
public void showHideItemBox(){

	audio.PlayOneShot (_buttonSnd, 0.3f);

	if(isOpenedItemBox == false){
	selectedItem = null;
	btnItemClose.SetActive (false);
	plusMinusIcon.transform.localScale = Vector3.one * 250;
	isOpenedItemBox = true;
	plusMinusIcon.GetComponent<SpriteRenderer> ().sprite = sprMinus;
	itemBox.SetActive(true);
	}else{
	isOpenedItemBox = false;
	plusMinusIcon.GetComponent<SpriteRenderer> ().sprite = sprPlus;
	itemBox.SetActive(false);
	}
}

/// <summary>
/// Only plays the error sound; no state changes.
/// </summary>
public void cannotBuid(){
	audio.PlayOneShot (_errorSnd, 1f);
}

/// <summary>
/// Maps item codes 57 to 66 to items. A code outside that range, or an item whose count is 0 or
/// less, does nothing, not even the button sound. Codes 57 to 60 are placeable: they store the item
/// in selectedItem, close the box, show the close button and put the item's sprite on the icon, but
/// their count is not reduced here. Codes 61 to 66 are spent right away.
/// </summary>
public void selectItems(int itemNum){

		// Each placeable item has its own icon scale (trap 120, bomb 110, tnt and stone 100),
		// against the default of 250 used for the plus sprite.
		if(itemNum == 57 && countTrap > 0){
			audio.PlayOneShot (_buttonSnd, 0.3f);
			selectedItem = trapItem;
			isOpenedItemBox = false;
			btnItemClose.SetActive (true);
			itemBox.SetActive(false);
			plusMinusIcon.transform.localScale = Vector3.one * 120;
			plusMinusIcon.GetComponent<SpriteRenderer> ().sprite = sprTrap;
		}else if(itemNum == 58 && countBomb > 0){
			audio.PlayOneShot (_buttonSnd, 0.3f);
			selectedItem = bombItem;
			isOpenedItemBox = false;
			btnItemClose.SetActive (true);
			itemBox.SetActive(false);
			plusMinusIcon.transform.localScale = Vector3.one * 110;
			plusMinusIcon.GetComponent<SpriteRenderer> ().sprite = sprBomb;
		}else if(itemNum == 59 && countTnt > 0){
			audio.PlayOneShot (_buttonSnd, 0.3f);
			selectedItem = tntItem;
			isOpenedItemBox = false;
			btnItemClose.SetActive (true);
			itemBox.SetActive(false);
			plusMinusIcon.transform.localScale = Vector3.one * 100;
			plusMinusIcon.GetComponent<SpriteRenderer> ().sprite = sprTnt;
		}else if(itemNum == 60 && countStone > 0){
			audio.PlayOneShot (_buttonSnd, 0.3f);
			selectedItem = stoneItem;
			isOpenedItemBox = false;
			btnItemClose.SetActive (true);
			itemBox.SetActive(false);
			plusMinusIcon.transform.localScale = Vector3.one * 100;
			plusMinusIcon.GetComponent<SpriteRenderer> ().sprite = sprStone;
		}else if(itemNum == 61 && countFrostTime > 0){
			audio.PlayOneShot (_buttonSnd, 0.3f);
			// The object is looked up by name, and that name must match one that reduceCountItem
			// tests (here "frostTime"). The count is reduced before the effect runs.
			reduceCountItem (GameObject.Find ("frostTime"));
			isOpenedItemBox = false;
			itemBox.SetActive(false);
			// The icon goes back to the plus sprite at scale 250. Unlike recoverItemIcon, this
			// branch does not clear selectedItem or hide the close button.
			plusMinusIcon.transform.localScale = Vector3.one * 250;
			plusMinusIcon.GetComponent<SpriteRenderer> ().sprite = sprPlus;
			frostItem ();
		}else if(itemNum == 62 && countHeal1 > 0){
			audio.PlayOneShot (_buttonSnd, 0.3f);
			reduceCountItem (GameObject.Find ("heal1"));
			isOpenedItemBox = false;
			itemBox.SetActive(false);
			plusMinusIcon.transform.localScale = Vector3.one * 250;
			plusMinusIcon.GetComponent<SpriteRenderer> ().sprite = sprPlus;
			// Only this heal passes an amount, heal1ItemValue; the other instant items take none.
			heal1Item (heal1ItemValue);
		}else if(itemNum == 63 && countHeal2 > 0){
			audio.PlayOneShot (_buttonSnd, 0.3f);
			reduceCountItem (GameObject.Find ("heal2"));
			isOpenedItemBox = false;
			itemBox.SetActive(false);
			plusMinusIcon.transform.localScale = Vector3.one * 250;
			plusMinusIcon.GetComponent<SpriteRenderer> ().sprite = sprPlus;
			heal2Item ();
		}else if(itemNum == 64 && countPowerUp > 0){
			audio.PlayOneShot (_buttonSnd, 0.3f);
			reduceCountItem (GameObject.Find ("powerUp"));
			isOpenedItemBox = false;
			itemBox.SetActive(false);
			plusMinusIcon.transform.localScale = Vector3.one * 250;
			plusMinusIcon.GetComponent<SpriteRenderer> ().sprite = sprPlus;
			powerUpItem ();
		}else if(itemNum == 65 && countFever > 0){
			audio.PlayOneShot (_buttonSnd, 0.3f);
			reduceCountItem (GameObject.Find ("fever"));
			isOpenedItemBox = false;
			itemBox.SetActive(false);
			plusMinusIcon.transform.localScale = Vector3.one * 250;
			plusMinusIcon.GetComponent<SpriteRenderer> ().sprite = sprPlus;
			feverItem ();
		}else if(itemNum == 66 && countDefense > 0){
			audio.PlayOneShot (_buttonSnd, 0.3f);
			reduceCountItem (GameObject.Find ("defense"));
			isOpenedItemBox = false;
			itemBox.SetActive(false);
			plusMinusIcon.transform.localScale = Vector3.one * 250;
			plusMinusIcon.GetComponent<SpriteRenderer> ().sprite = sprPlus;
			defenseItem ();
		}
}

	/// <summary>
	/// Reaches only the enemies that exist at the moment of the call. Every object tagged "enemy"
	/// must carry EnemyAStar, because the GetComponent result is used without a null check. The
	/// values 10f and 5f are passed through to activateFrostTime as they are.
	/// </summary>
	void frostItem(){
		frostTimeFX.Play (); 
		StartCoroutine (fadeInOutBackgroundCoroutine (2f));
		audio.PlayOneShot(_timeFrozenSnd, 0.7f);

		var enemyObjs = GameObject.FindGameObjectsWithTag("enemy");
		foreach(var enemyObj in enemyObjs){
			enemyObj.GetComponent<EnemyAStar>().activateFrostTime(10f, 5f);
		}
	}

	/// <summary>
	/// A player is healed only if its field is set and its parent object is activeSelf. A player
	/// whose parent has been hidden is skipped, and each player object needs a parent for this
	/// check to run.
	/// </summary>
	void heal1Item(float heal1Power){
		audio.PlayOneShot(_portionSnd, 0.9f);
		StartCoroutine (fadeInOutBackgroundCoroutine (1f));

		if(player1 != null && player1.transform.parent.gameObject.activeSelf){
			player1.GetComponent<PlayerAStar>().activateHeal1 (heal1Power);
		}
		if(player2 != null && player2.transform.parent.gameObject.activeSelf){
			player2.GetComponent<PlayerAStar>().activateHeal1 (heal1Power);
		}
		if(player3 != null && player3.transform.parent.gameObject.activeSelf){
			player3.GetComponent<PlayerAStar>().activateHeal1 (heal1Power);
		}
	}

	void heal2Item(){
		audio.PlayOneShot(_portionSnd, 0.9f);
		StartCoroutine (fadeInOutBackgroundCoroutine (1f));

		if(player1 != null && player1.transform.parent.gameObject.activeSelf){
			player1.GetComponent<PlayerAStar>().activateHeal2 ();
		}
		if(player2 != null && player2.transform.parent.gameObject.activeSelf){
			player2.GetComponent<PlayerAStar>().activateHeal2 ();
		}
		if(player3 != null && player3.transform.parent.gameObject.activeSelf){
			player3.GetComponent<PlayerAStar>().activateHeal2 ();
		}
	}

	void powerUpItem(){
		audio.PlayOneShot(_portionSnd, 0.9f);
		StartCoroutine (fadeInOutBackgroundCoroutine (1f));

		// Every qualifying player gets the same factor of 2 for 10 seconds; feverItem below passes
		// the same pair of values to activateFever.
		float multiValue = 2f;
		float duringTime = 10f;

		if(player1 != null && player1.transform.parent.gameObject.activeSelf){
			player1.GetComponent<PlayerAStar>().activatePowerUp (multiValue, duringTime);
		}
		if(player2 != null && player2.transform.parent.gameObject.activeSelf){
			player2.GetComponent<PlayerAStar>().activatePowerUp (multiValue, duringTime);
		}
		if(player3 != null && player3.transform.parent.gameObject.activeSelf){
			player3.GetComponent<PlayerAStar>().activatePowerUp (multiValue, duringTime);
		}
	}

	void feverItem(){
		audio.PlayOneShot(_portionSnd, 0.9f);
		StartCoroutine (fadeInOutBackgroundCoroutine (1f));
		
		float multiValue = 2f;
		float duringTime = 10f;
		
		if(player1 != null && player1.transform.parent.gameObject.activeSelf){
			player1.GetComponent<PlayerAStar>().activateFever (multiValue, duringTime);
		}
		if(player2 != null && player2.transform.parent.gameObject.activeSelf){
			player2.GetComponent<PlayerAStar>().activateFever (multiValue, duringTime);
		}
		if(player3 != null && player3.transform.parent.gameObject.activeSelf){
			player3.GetComponent<PlayerAStar>().activateFever (multiValue, duringTime);
		}
	}

	void defenseItem(){
		audio.PlayOneShot(_portionSnd, 0.9f);
		StartCoroutine (fadeInOutBackgroundCoroutine (1f));

		// Defense passes only a duration of 10 seconds, with no factor.
		float duringTime = 10f;
		
		if(player1 != null && player1.transform.parent.gameObject.activeSelf){
			player1.GetComponent<PlayerAStar>().activateDefense (duringTime);
		}
		if(player2 != null && player2.transform.parent.gameObject.activeSelf){
			player2.GetComponent<PlayerAStar>().activateDefense (duringTime);
		}
		if(player3 != null && player3.transform.parent.gameObject.activeSelf){
			player3.GetComponent<PlayerAStar>().activateDefense (duringTime);
		}
	}

	/// <summary>
	/// Clears the placeable item choice and puts the close button and icon back to their default
	/// look, as opening the box does, but without showing the box or changing any count.
	/// </summary>
	public void recoverItemIcon(){
		selectedItem = null;
		btnItemClose.SetActive (false);
		plusMinusIcon.transform.localScale = Vector3.one * 250;
		plusMinusIcon.GetComponent<SpriteRenderer> ().sprite = sprPlus;
	}

	/// <summary>
	/// Copies every count into its label and dims each icon whose count is 0 or less. It only ever
	/// dims, so an icon that is already faint is not brightened here when its count is positive.
	/// </summary>
	void initItems(){
		txtCountTrap.text = countTrap.ToString ();
		txtCountBomb.text = countBomb.ToString ();
		txtCountTnt.text = countTnt.ToString ();
		txtCountStone.text = countStone.ToString ();
		txtCountFrostTime.text = countFrostTime.ToString ();
		txtCountHeal1.text = countHeal1.ToString ();
		txtCountHeal2.text = countHeal2.ToString ();
		txtCountPowerUp.text = countPowerUp.ToString ();
		txtCountFever.text = countFever.ToString ();
		txtCountDefense.text = countDefense.ToString ();

		if(countTrap <= 0){
			setTransItem(DispItemTrap);
		}
		if(countBomb <= 0){
			setTransItem(DispItemBomb);
		}
		if(countTnt <= 0){
			setTransItem(DispItemTnt);
		}
		if(countStone <= 0){
			setTransItem(DispItemStone);
		}
		if(countFrostTime <= 0){
			setTransItem(DispItemFrostTime);
		}
		if(countHeal1 <= 0){
			setTransItem(DispItemHeal1);
		}
		if(countHeal2 <= 0){
			setTransItem(DispItemHeal2);
		}
		if(countPowerUp <= 0){
			setTransItem(DispItemPowerUp);
		}
		if(countFever <= 0){
			setTransItem(DispItemFever);
		}
		if(countDefense <= 0){
			setTransItem(DispItemDefense);
		}

	}


	/// <summary>
	/// The tint stays white, which keeps the sprite's own colours, and the alpha of 0.2 makes it
	/// faint; the cooldown code restores skill icons with alpha 1 instead.
	/// </summary>
	void setTransItem(GameObject obj){
		obj.GetComponent<SpriteRenderer>().color = new Color (1f, 1f, 1f, 0.2f);
	}

	/// <summary>
	/// Chooses the item by GameObject name: "trap", "bomb", "tnt", "stone", "frostTime", "heal1",
	/// "heal2", "powerUp", "fever" or "defense". A null object or an unrecognised name changes
	/// nothing. There is no lower-bound check here; in selectItems the count is checked before this
	/// is called.
	/// </summary>
	public void reduceCountItem(GameObject reducedItem){
		if(reducedItem != null){
			if(reducedItem.name == "trap"){
				countTrap--;
				ES2.Save (countTrap, "_itemTrap");
				txtCountTrap.text = countTrap.ToString ();
				if(countTrap <= 0){
					setTransItem(DispItemTrap);
				}
			}else if(reducedItem.name == "bomb"){
				// Example: with countBomb at 1, the count drops to 0, 0 is saved under
				// "_itemBomb", the label shows "0" and the bomb icon is dimmed. Every branch
				// follows the same decrement, save, label and dim steps, each with its own key.
				countBomb--;
				ES2.Save (countBomb, "_itemBomb");
				txtCountBomb.text = countBomb.ToString ();
				if(countBomb <= 0){
					setTransItem(DispItemBomb);
				}
			}else if(reducedItem.name == "tnt"){
				countTnt--;
				ES2.Save (countTnt, "_itemTnt");
				txtCountTnt.text = countTnt.ToString ();
				if(countTnt <= 0){
					setTransItem(DispItemTnt);
				}
			}else if(reducedItem.name == "stone"){
				countStone--;
				ES2.Save (countStone, "_itemStone");
				txtCountStone.text = countStone.ToString ();
				if(countStone <= 0){
					setTransItem(DispItemStone);
				}
			}else if(reducedItem.name == "frostTime"){
				countFrostTime--;
				ES2.Save (countFrostTime, "_itemFrostTime");
				txtCountFrostTime.text = countFrostTime.ToString ();
				if(countFrostTime <= 0){
					setTransItem(DispItemFrostTime);
				}
			}else if(reducedItem.name == "heal1"){
				countHeal1--;
				ES2.Save (countHeal1, "_itemHeal1");
				txtCountHeal1.text = countHeal1.ToString ();
				if(countHeal1 <= 0){
					setTransItem(DispItemHeal1);
				}
			}else if(reducedItem.name == "heal2"){
				countHeal2--;
				ES2.Save (countHeal2, "_itemHeal2");
				txtCountHeal2.text = countHeal2.ToString ();
				if(countHeal2 <= 0){
					setTransItem(DispItemHeal2);
				}
			}else if(reducedItem.name == "powerUp"){
				countPowerUp--;
				ES2.Save (countPowerUp, "_itemPowerUp");
				txtCountPowerUp.text = countPowerUp.ToString ();
				if(countPowerUp <= 0){
					setTransItem(DispItemPowerUp);
				}
			}else if(reducedItem.name == "fever"){
				countFever--;
				ES2.Save (countFever, "_itemFever");
				txtCountFever.text = countFever.ToString ();
				if(countFever <= 0){
					setTransItem(DispItemFever);
				}
			}else if(reducedItem.name == "defense"){
				countDefense--;
				ES2.Save (countDefense, "_itemDefense");
				txtCountDefense.text = countDefense.ToString ();
				if(countDefense <= 0){
					setTransItem(DispItemDefense);
				}
			}
		}
	}

	//----------------------- DamageGUIText Pooled --------------------------
	public Text GetPooledObjectDamageGUIText()
	{
		// First step: a linear scan returns the first pooled text that is not active in the
		// hierarchy. An object counts as free whenever it or any of its parents is inactive.
		for (int i = 0; i < DamageGUITextPooledObjects.Count; i ++)
		{  
			if (!DamageGUITextPooledObjects[i].gameObject.activeInHierarchy)
			{ 
				return DamageGUITextPooledObjects[i];
			} 
		} 
		
		// Second step, only when growth is allowed: a new copy of damageGUIText is added and
		// returned, and the pool has no upper size limit.
		if (willGrowDamageGUIText)
		{
			Text obj = Instantiate(damageGUIText );
			DamageGUITextPooledObjects.Add(obj);
			return obj;
		}
		
		// Last step: the cursor moves forward before it is used and wraps at Count. With 4 texts
		// and the cursor at 3, the next call takes index 0, then index 1. The chosen object is
		// switched off even if it is still on screen, and it is returned inactive.
		DamageGUITextObjSort++;
		if(DamageGUITextObjSort >= DamageGUITextPooledObjects.Count){
			DamageGUITextObjSort = 0;
		}
		DamageGUITextPooledObjects[DamageGUITextObjSort].gameObject.SetActive(false);
		return DamageGUITextPooledObjects[DamageGUITextObjSort];
	}

	//------------------------Normal Fire FX - Knight-------------------//
	public ParticleSystem GetPooledObjectNormalFXKnight()
	{
		// Same scan, grow and recycle steps as the damage text pool, using its own list, the
		// willGrowNormalFXKnight flag and the NormalFXKnightObjSort cursor.
		for (int i = 0; i < NormalFXKnightPooledObjects.Count; i ++)
		{  
			if (!NormalFXKnightPooledObjects[i].gameObject.activeInHierarchy)
			{ 
				return NormalFXKnightPooledObjects[i];
			} 
		} 
		
		if (willGrowNormalFXKnight)
		{
			ParticleSystem obj = Instantiate(normalFxKnight );
			NormalFXKnightPooledObjects.Add(obj);
			return obj;
		}
		
		// Each cursor is a field, so its position carries over between calls, and pools never
		// share cursors or lists.
		NormalFXKnightObjSort++;
		if(NormalFXKnightObjSort >= NormalFXKnightPooledObjects.Count){
			NormalFXKnightObjSort = 0;
		}
		NormalFXKnightPooledObjects[NormalFXKnightObjSort].gameObject.SetActive(false);
		return NormalFXKnightPooledObjects[NormalFXKnightObjSort];
	}

	//------------------------Critical Fire FX - Knight-------------------//
	public ParticleSystem GetPooledObjectCriticalFXKnight()
	{
		// Same three steps for critical hit effects on knights, using the willGrowCriticalFXKnight
		// flag and the CriticalFXKnightObjSort cursor.
		for (int i = 0; i < CriticalFXKnightPooledObjects.Count; i ++)
		{  
			if (!CriticalFXKnightPooledObjects[i].gameObject.activeInHierarchy)
			{ 
				return CriticalFXKnightPooledObjects[i];
			} 
		} 
		
		if (willGrowCriticalFXKnight)
		{
			ParticleSystem obj = Instantiate(criticalFxKnight );
			CriticalFXKnightPooledObjects.Add(obj);
			return obj;
		}
		
		CriticalFXKnightObjSort++;
		if(CriticalFXKnightObjSort >= CriticalFXKnightPooledObjects.Count){
			CriticalFXKnightObjSort = 0;
		}
		CriticalFXKnightPooledObjects[CriticalFXKnightObjSort].gameObject.SetActive(false);
		return CriticalFXKnightPooledObjects[CriticalFXKnightObjSort];
	}


	//------------------------Normal Fire FX - Monster---------------------//
	public ParticleSystem GetPooledObjectNormalFXMonster()
	{
		// Same three steps for normal monster hit effects, using the normalFxMonster prefab when
		// growing.
		for (int i = 0; i < NormalFXMonsterPooledObjects.Count; i ++)
		{  
			if (!NormalFXMonsterPooledObjects[i].gameObject.activeInHierarchy)
			{ 
				return NormalFXMonsterPooledObjects[i];
			} 
		} 
		
		if (willGrowNormalFXMonster)
		{
			ParticleSystem obj = Instantiate(normalFxMonster );
			NormalFXMonsterPooledObjects.Add(obj);
			return obj;
		}
		
		NormalFXMonsterObjSort++;
		if(NormalFXMonsterObjSort >= NormalFXMonsterPooledObjects.Count){
			NormalFXMonsterObjSort = 0;
		}
		NormalFXMonsterPooledObjects[NormalFXMonsterObjSort].gameObject.SetActive(false);
		return NormalFXMonsterPooledObjects[NormalFXMonsterObjSort];
	}

	//------------------------Critical Fire FX - Monster------------------//
	public ParticleSystem GetPooledObjectCriticalFXMonster()
	{
		// Same three steps for critical monster hit effects. Its growth flag is
		// willGrowCriticalMonster, named without FX, unlike the others.
		for (int i = 0; i < CriticalFXMonsterPooledObjects.Count; i ++)
		{  
			if (!CriticalFXMonsterPooledObjects[i].gameObject.activeInHierarchy)
			{ 
				return CriticalFXMonsterPooledObjects[i];
			} 
		} 
		
		if (willGrowCriticalMonster)
		{
			ParticleSystem obj = Instantiate(criticalFxMonster );
			CriticalFXMonsterPooledObjects.Add(obj);
			return obj;
		}
		
		CriticalFXMonsterObjSort++;
		if(CriticalFXMonsterObjSort >= CriticalFXMonsterPooledObjects.Count){
			CriticalFXMonsterObjSort = 0;
		}
		CriticalFXMonsterPooledObjects[CriticalFXMonsterObjSort].gameObject.SetActive(false);
		return CriticalFXMonsterPooledObjects[CriticalFXMonsterObjSort];
	}

	//------------------------Death FX--------------------//
	public ParticleSystem GetPooledObjectDie()
	{
		// Same three steps for death effects; a new effect is made from dieFx when growth is
		// allowed.
		for (int i = 0; i < DiePooledObjects.Count; i ++)
		{  
			if (!DiePooledObjects[i].gameObject.activeInHierarchy)
			{ 
				return DiePooledObjects[i];
			} 
		} 
		
		if (willGrowDie)
		{
			ParticleSystem obj = Instantiate(dieFx );
			DiePooledObjects.Add(obj);
			return obj;
		}
		
		DieObjSort++;
		if(DieObjSort >= DiePooledObjects.Count){
			DieObjSort = 0;
		}
		// As in every pool, a recycled effect is switched off before it is returned, so it comes
		// back inactive.
		DiePooledObjects[DieObjSort].gameObject.SetActive(false);
		return DiePooledObjects[DieObjSort];
	}

	//------------------------Explosion FX-------------------//
	public ParticleSystem GetPooledObjectExplosion()
	{
		// Same three steps for explosion effects, using the explosionFX prefab and the
		// ExplosionObjSort cursor.
		for (int i = 0; i < ExplosionPooledObjects.Count; i ++)
		{  
			if (!ExplosionPooledObjects[i].gameObject.activeInHierarchy)
			{ 
				return ExplosionPooledObjects[i];
			} 
		} 
		
		if (willGrowExplosion)
		{
			ParticleSystem obj = Instantiate(explosionFX );
			ExplosionPooledObjects.Add(obj);
			return obj;
		}
		
		ExplosionObjSort++;
		if(ExplosionObjSort >= ExplosionPooledObjects.Count){
			ExplosionObjSort = 0;
		}
		ExplosionPooledObjects[ExplosionObjSort].gameObject.SetActive(false);
		return ExplosionPooledObjects[ExplosionObjSort];
	}

	//------------------------ExplosionText FX-------------------//
	public ParticleSystem GetPooledObjectExplosionText()
	{
		// Same three steps for the explosion text effect, kept in a pool separate from the
		// explosion effect above.
		for (int i = 0; i < ExplosionTextPooledObjects.Count; i ++)
		{  
			if (!ExplosionTextPooledObjects[i].gameObject.activeInHierarchy)
			{ 
				return ExplosionTextPooledObjects[i];
			} 
		} 
		
		if (willGrowExplosionText)
		{
			ParticleSystem obj = Instantiate(explosionTextFX );
			ExplosionTextPooledObjects.Add(obj);
			return obj;
		}
		
		ExplosionTextObjSort++;
		if(ExplosionTextObjSort >= ExplosionTextPooledObjects.Count){
			ExplosionTextObjSort = 0;
		}
		ExplosionTextPooledObjects[ExplosionTextObjSort].gameObject.SetActive(false);
		return ExplosionTextPooledObjects[ExplosionTextObjSort];
	}

	//------------------------FireBall FX - Knight-------------------//
	public ParticleSystem GetPooledObjectFireBallKnight()
	{
		// Same three steps for knight fireballs, using the fireBallKnightFX prefab and the
		// willGrowFireBallKnight flag.
		for (int i = 0; i < FireBallKnightPooledObjects.Count; i ++)
		{  
			if (!FireBallKnightPooledObjects[i].gameObject.activeInHierarchy)
			{ 
				return FireBallKnightPooledObjects[i];
			} 
		} 
		
		if (willGrowFireBallKnight)
		{
			ParticleSystem obj = Instantiate(fireBallKnightFX );
			FireBallKnightPooledObjects.Add(obj);
			return obj;
		}
		
		FireBallKnightObjSort++;
		if(FireBallKnightObjSort >= FireBallKnightPooledObjects.Count){
			FireBallKnightObjSort = 0;
		}
		FireBallKnightPooledObjects[FireBallKnightObjSort].gameObject.SetActive(false);
		return FireBallKnightPooledObjects[FireBallKnightObjSort];
	}

	//------------------------FireBall FX - Duck Monster-------------------//
	public ParticleSystem GetPooledObjectFireBallDuck()
	{
		// Same three steps for the duck monster's fireballs, with a list and cursor separate from
		// the knight fireballs.
		for (int i = 0; i < FireBallDuckPooledObjects.Count; i ++)
		{  
			if (!FireBallDuckPooledObjects[i].gameObject.activeInHierarchy)
			{ 
				return FireBallDuckPooledObjects[i];
			} 
		} 
		
		if (willGrowFireBallDuck)
		{
			ParticleSystem obj = Instantiate(fireBallDuckFX );
			FireBallDuckPooledObjects.Add(obj);
			return obj;
		}
		
		FireBallDuckObjSort++;
		if(FireBallDuckObjSort >= FireBallDuckPooledObjects.Count){
			FireBallDuckObjSort = 0;
		}
		FireBallDuckPooledObjects[FireBallDuckObjSort].gameObject.SetActive(false);
		return FireBallDuckPooledObjects[FireBallDuckObjSort];
	}

	//------------------------Meteor FX-------------------//
	public ParticleSystem GetPooledObjectMeteor()
	{
		// Same three steps for meteor effects, using the meteorFX prefab, the willGrowMeteor flag
		// and the MeteorObjSort cursor.
		for (int i = 0; i < MeteorPooledObjects.Count; i ++)
		{  
			if (!MeteorPooledObjects[i].gameObject.activeInHierarchy)
			{ 
				return MeteorPooledObjects[i];
			} 
		} 
		
		if (willGrowMeteor)
		{
			ParticleSystem obj = Instantiate(meteorFX );
			MeteorPooledObjects.Add(obj);
			return obj;
		}
		
		MeteorObjSort++;
		if(MeteorObjSort >= MeteorPooledObjects.Count){
			MeteorObjSort = 0;
		}
		MeteorPooledObjects[MeteorObjSort].gameObject.SetActive(false);
		return MeteorPooledObjects[MeteorObjSort];
	}

	}
