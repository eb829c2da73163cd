/*
 * In-app purchase popup built on Unibiller. Start caches the game status and the purchasable items
 * and subscribes the purchase callbacks, which OnDestroy removes. A button whose name contains
 * "pack" starts a purchase for each item whose id contains that name, with a loading indicator
 * shown until a callback arrives. On success the Unibiller "Coins" balance moves into the game
 * status: for a balance of 500, ReceiveCoins(500) is called, the status is saved, and 500 is
 * debited, leaving Unibiller at 0. Success and the close button both return to the level-failed
 * continue popup.
 */
using UnityEngine;

public class ShopPopup : GenericPopup
{


    PurchasableItem[] items;

    GameStatus gameStatus;


    public override void Start()
    {
        base.Start();
        gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
        items = Unibiller.AllPurchasableItems;
        Unibiller.onPurchaseCancelled += onCancelled;
        Unibiller.onPurchaseFailed += onFailed;
        Unibiller.onPurchaseCompleteEvent += onPurchased;
    }

    public override void PerformClickActions(GameObject button)
    {
        base.PerformClickActions(button);

        if (button.name.Contains("pack"))
        {
            BuyItem(button.name);
        }

        if (button.name == AllButtons.CloseButton_ShopPopup.ToString())
        {
            ClosePopup();
            loader.LoadPopup(PopupNames.LevelFailedContinue_Popup.ToString(),null);
        }
    }

    private void BuyProcessStarted()
    {
        GA.API.Design.NewEvent("ShopPopup:Started");
        GeneralFunctions.StartLoadingIndicator();
    }

    private void BuyProcessCompleted()
    {
        GeneralFunctions.StopLoadingIndicator();
    }
    public void BuyItem(string buttonName)
    {
        for (int i = 0; i < items.Length; i++)
        {// loop through all purchasableitems, if the same id is contained. Initiate purchase on that id
            // The loop has no break, so every item whose id contains the button name gets its own
            // purchase.
            if (items[i].Id.Contains(buttonName))
            {
                BuyProcessStarted();
                Unibiller.initiatePurchase(items[i], string.Empty);
            }
        }
    }

    private void onPurchased(PurchaseEvent e)
    {

  

        GA.API.Design.NewEvent("Shop:Success");

        CurrentLevelProperties levelProperties = Singleton<GameManager>.Instance.GetGameStatus().DetermineLastPlayableLevel();
        // Uses the zero-based pack, world and level of the last playable level, for example
        // "Pack0_World1_Level2" after the item name and a colon.
        string eventName = e.PurchasedItem.name + ":" + "Pack" + levelProperties.currentPack+"_World"+levelProperties.currentWorld+"_Level"+levelProperties.currentLevel;
        GA.API.Design.NewEvent(eventName);
        DebugMessages.Write(string.Format("{0} has now been purchased {1} times.", e.PurchasedItem.name, Unibiller.GetPurchaseCount(e.PurchasedItem)));
        Debug.Log("Unibiller.GetCurrencyBalance" + Unibiller.GetCurrencyBalance("Coins"));
        gameStatus.savedProperties.showAds = false;
        gameStatus.ReceiveCoins((int)Unibiller.GetCurrencyBalance("Coins"));
        gameStatus.SaveGameStatus();        
        // The debit follows the save, so later purchases credit only coins added after this one.
        Unibiller.DebitBalance("Coins", Unibiller.GetCurrencyBalance("Coins"));
        BuyProcessCompleted();
        ClosePopup();
        loader.LoadPopup(PopupNames.LevelFailedContinue_Popup.ToString(), null);
    }



    /// <summary>
    /// Cancel and failure only log and hide the loading indicator; the popup stays open.
    /// </summary>
    private void onCancelled(PurchasableItem item) // If user cancels a purchase. Display message
    {
        GA.API.Design.NewEvent("ShopPopup:Canceled");
        DebugMessages.Write("Purchase cancelled: " + item.Id);
        BuyProcessCompleted();
    }

    private void onFailed(PurchasableItem item) // If a purchase failed. DIsplay message
    {
        GA.API.Design.NewEvent("ShopPopup:Failed");
        DebugMessages.Write("Purchase failed: " + item.Id);
        BuyProcessCompleted();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        Unibiller.onPurchaseCancelled -= onCancelled;
        Unibiller.onPurchaseFailed -= onFailed;
        Unibiller.onPurchaseCompleteEvent -= onPurchased;
    }
}
