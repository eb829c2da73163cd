// Stand-in for the engine's shop prefabs: the shop menu, its message popup and the in-game shop
// popup. Only what ShopController, ShopView, InfoPopUp and ShopPopup use; art is blank.
using UnityEngine;

public static class ShopScenes
{
	public static void Register ()
	{
		Host.RegisterPrefab ("MenuInterfaces/" + MenuInterfaces.Shop, BuildShop);
		Host.RegisterPrefab ("Popups/" + PopupNames.Info_PopUp, BuildInfoPopUp);
		Host.RegisterPrefab ("Popups/" + PopupNames.Shop_Popup, BuildShopPopup);
	}

	// Two pages (ShopController counts 0..nrOfPages = 1): coin packs, then free coins. The page
	// buttons come before the pages of the same name, so a click by name finds the button.
	static void BuildShop (GameObject root)
	{
		root.tag = TextIds.shop_id.ToString ();
		ShopController shop = root.AddComponent<ShopController> ();
		GameObject shopPanel = SceneStandIns.Child (root, "Shop");
		// The pages are hidden while this plays; the controller shows the cover a second later.
		SceneStandIns.Animator (shopPanel, AnimTriggers.ReverseAnimationShop.ToString (), "ShopPageTurn");

		shop.covers = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			shop.covers [i] = SceneStandIns.Child (SceneStandIns.Button (shopPanel, "Page_" + i), "Cover_" + i);
			shop.covers [i].AddComponent<SpriteRenderer> ().sprite = new Sprite ("ShopCover");
		}
		SceneStandIns.Button (shopPanel, AllButtons.ShopNextPack.ToString ());
		SceneStandIns.Button (shopPanel, AllButtons.ShopPreviousPack.ToString ());

		GameObject items = SceneStandIns.Child (shopPanel, "ShopItems");
		GameObject packs = SceneStandIns.Child (items, "Page_0");
		GameObject free = SceneStandIns.Child (items, "Page_1");
		free.SetActive (false);
		shop.pages = new GameObject[] { packs, free };
		// Their names are the Unibill item ids.
		foreach (PurchasableItem item in Unibiller.AllPurchasableItems)
			SceneStandIns.Button (packs, item.Id);

		GameObject video = SceneStandIns.Button (free, AllButtons.WatchVideo.ToString ());
		shop.watchVideoText = SceneStandIns.Text (video, "WatchVideoText");
		shop.watchVideoReward = SceneStandIns.Text (video, "WatchVideoReward");
		GameObject share = SceneStandIns.Button (free, AllButtons.FbShare.ToString ());
		shop.fbShareText = SceneStandIns.Text (share, "FbShareText");
		shop.fbShareReward = SceneStandIns.Text (share, "FbShareReward");
		GameObject like = SceneStandIns.Button (free, AllButtons.FbLike.ToString ());
		shop.fbLikeText = SceneStandIns.Text (like, "FbLikeText");
		shop.fbLikeReward = SceneStandIns.Text (like, "FbLikeReward");
		shop.tweetText = SceneStandIns.Text (free, "TweetText");
		shop.tweetReward = SceneStandIns.Text (free, "TweetReward");

		SceneStandIns.Button (root, AllButtons.BackButton_Menu.ToString ());
		SceneStandIns.Button (root, AllButtons.NextButton_Upgrades2.ToString ());
		SceneStandIns.Button (root, AllButtons.UpgradesButton_Upgrades2.ToString ());
		SceneStandIns.Button (root, AllButtons.SkinsButton_Upgrades2.ToString ());
	}

	static void BuildInfoPopUp (GameObject root)
	{
		root.AddComponent<InfoPopUp> ();
		SceneStandIns.Text (root, "ShowText");
		SceneStandIns.Button (root, AllButtons.CloseBtn_Info_PopUp.ToString ());
	}

	static void BuildShopPopup (GameObject root)
	{
		root.AddComponent<ShopPopup> ();
		foreach (PurchasableItem item in Unibiller.AllPurchasableItems)
			SceneStandIns.Button (root, item.Id);
		SceneStandIns.Button (root, AllButtons.CloseButton_ShopPopup.ToString ());
	}
}
