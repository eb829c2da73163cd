/*
 * Fills the buy-confirmation panel with a price, a title and a buy button whose text and collider
 * depend on affordability. Initialize runs as a coroutine, waiting a frame at a time until
 * PriceNumberText exists and the text manager is available. A price of "-1" marks a free item: it
 * shows the free text and spawns a guiding arrow that DestroyArrow removes later.
 */
using UnityEngine;
using System.Collections;

public class UpgradesConfirmation : MonoBehaviour {
	//Text objects
	TextMesh priceNumberText, buyButtonText, upgradeTitleText;
	GameObject buyButton_BG;
	private IMultilanguage textmanager;
	//Upgrade arrow
	private GameObject arrow;
	
	public void InstantiateConfirmationPrefab(string price, string name, bool showShop)
	{
		StartCoroutine(Initialize(price,name,showShop));
	}
	
	IEnumerator Initialize(string price, string name, bool showShop)
	{
		GameObject priceNumberObject = GameObject.Find("PriceNumberText");
		while (priceNumberObject == null)
		{
			priceNumberObject = GameObject.Find("PriceNumberText");
			yield return null;
		}
	    upgradeTitleText= GameObject.Find("UpgradeTitleText").GetComponent<TextMesh>();
		while (textmanager== null)
		{
			textmanager = Singleton<GameManager>.Instance.GetTextmanager();
			yield return null;
		}
		buyButtonText = GameObject.Find("BuyButtonText").GetComponent<TextMesh>();
  		buyButton_BG = GameObject.Find("BuyButton_BG");
		
		// If no BuyButton_BG is found, the shop button object is used instead and renamed, so
		// later lookups by that name find it.
		if(buyButton_BG == null)
		{
			buyButton_BG = GameObject.Find(AllButtons.ShopButton_Upgrades2.ToString());
		}
		if(showShop)
		{
			buyButton_BG.name = "BuyButton_BG";
			textmanager.GetTextToMatchCollider(TextIds.buy_id_no_money.ToString(), buyButtonText);
			// Without enough coins the button shows the no-money text and its collider is off, so
			// it cannot be pressed.
			buyButton_BG.collider.enabled = false;
		}
		else
		{
			buyButton_BG.name = "BuyButton_BG";
			textmanager.GetTextToMatchCollider(TextIds.buy_id.ToString(), buyButtonText);
			buyButton_BG.collider.enabled = true;
		}
			
		priceNumberText = priceNumberObject.GetComponent<TextMesh>();
		// "-1" is the free marker; the arrow is placed at the PlaceArrowHere object's position.
		if(price == "-1")
		{
			arrow = Instantiate(Resources.Load("Arrow/ArrowHolder_Menus")) as GameObject;
			arrow.transform.position = GameObject.Find("PlaceArrowHere").transform.position;
			priceNumberText.text = Singleton<GameManager>.Instance.GetTextmanager().GetText(TextIds.free_id.ToString());
		}
		else
		{
			priceNumberText.text = price;
		}
		upgradeTitleText.text = name;
		Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.U2_PopUp_UpgradesSkinsDetails, false);
	}
	
	public void DestroyArrow()
	{
		if(arrow)
		{
			Destroy(arrow);
		}
	}
}
