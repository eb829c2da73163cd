using UnityEngine;
using System.Collections;

/// <summary>
/// Controller component for Shop dialog. 
///  changes pages, get calls to display messages, makes buy calls, handles purchase events
/// </summary>
public class ShopController : GenericMenuInterfaceController
{
    public GameObject[] covers;
    public GameObject[] pages;

	  public TextMesh watchVideoText;
	  public TextMesh watchVideoReward;
	  public TextMesh fbShareText;
  	public TextMesh fbShareReward;
  	public TextMesh fbLikeText;
  	public TextMesh fbLikeReward;
  	public TextMesh tweetText;
  	public TextMesh tweetReward;

    private GameObject itemsHolder;
    private int nrOfPages = 1;
    private TextMesh[] Packs = new TextMesh[2];
    private PurchasableItem[] items;
    protected IInput inputManager;
    private int currentPage;
    private float offsetSlide = 0.1f;
    private bool slidePressed;
    private bool isSlide;
    private Vector3 mousePosition;
    private Vector3 mouseInitialPosition;
    private bool firstPosition;
    private Animator movePage;
    private FbFunctions FbFunctionsRef;
    private GameStatus gameStatus;
    private Color unavailableColor;
    
    /// <summary>
    /// Starts this instance.
    /// </summary>
    public override void Start()
    {
        // Here the view is added before base.Start, the reverse of SettingsController, so
        // base.Start can already find ShopView.
        gameObject.AddComponent<ShopView>();
        base.Start();
		
		isSlide = false;
		firstPosition = false;
		slidePressed = false;
		
		currentPage = 0;
		unavailableColor = new Color(1,1,1,0.5f);
		
		items = Unibiller.AllPurchasableItems;
        itemsHolder = GameObject.Find("ShopItems");
        movePage = GameObject.Find("Shop").GetComponent<Animator>();

		watchVideoText.text = GameManager.Instance.GetTextmanager().GetText(TextIds.watchVideo_id.ToString());
		// These reward amounts are typed in as numbers. They must stay equal to the coins actually
		// given in OnAdViewed (30), ShareSuccess (100) and IsPageLiked (100).
		watchVideoReward.text = 30 + " " + GameManager.Instance.GetTextmanager().GetText(TextIds.coins_id.ToString());
		
		fbShareText.text = GameManager.Instance.GetTextmanager().GetText(TextIds.fbShare_id.ToString());
		fbShareReward.text = 100 + " " + GameManager.Instance.GetTextmanager().GetText(TextIds.coins_id.ToString());
		
		fbLikeText.text = GameManager.Instance.GetTextmanager().GetText(TextIds.fbLike_id.ToString());
		fbLikeReward.text = 100 + " " + GameManager.Instance.GetTextmanager().GetText(TextIds.coins_id.ToString());
		
		tweetText.text = GameManager.Instance.GetTextmanager().GetText(TextIds.tweet_id.ToString());
		tweetReward.text = string.Empty;
		
		StartCoroutine(InitializeShop());
	}

	/// <summary>
	/// Securely initializes all the propertiessh
	/// </summary>
	private IEnumerator InitializeShop()
	{

        inputManager = Singleton<GameManager>.Instance.GetInputManager();
      
		while (inputManager == null)
		{
			inputManager = Singleton<GameManager>.Instance.GetInputManager();
			yield return null;
		}
		
		gameStatus = GameManager.Instance.GetGameStatus();
		
		FbFunctionsRef = GameManager.Instance.GetFbFunctions(); 
		// A result with no ":" is taken to mean the replay wait has ended, which unlocks the share
		// reward again. TitleScreenController reads the same result the same way.
		string replayTimeDifference = ReplayBonusManager.GetTimeDifference();
		
		if (replayTimeDifference.Contains(":"))
		{
			Debug.Log("wait: " + replayTimeDifference);
		}else
		{
			gameStatus.savedProperties.fbShareAvailable = true;
		}	

		if (!VungleAd.Instance().IsAdCached())
		{
			watchVideoText.color = unavailableColor;
			watchVideoReward.color = unavailableColor;
		}
		
		
		if (!gameStatus.savedProperties.fbLikeAvailable)
		{
			fbLikeText.color = unavailableColor;
			fbLikeReward.color = unavailableColor;
		}
		
		if (!gameStatus.savedProperties.fbShareAvailable)
		{
			fbShareText.color = unavailableColor;
			fbShareReward.color = unavailableColor;
		}	
		
		if(!gameStatus.savedProperties.twitterAvailable)
		{
			tweetReward.color = unavailableColor;
			tweetText.color = unavailableColor;
		}	
        
		Singleton<MenuController>.Instance.navigationBar.
			GetComponent<NavigationBarScript>().ChangeInterfaceName(TextIds.shop_id, true);
		
		// Purchase and ad handlers are subscribed only after the input manager is found. OnDestroy
		// removes them even if this point was never reached, and removing a handler that was never
		// added does nothing.
		EnableInterface();

		CheckPage();
    }

	/// <summary>
	/// Enables all events and properties
	/// </summary>
    public void EnableInterface()
    {   
        //subscribe for purchasing events
        Unibiller.onPurchaseCancelled += onCancelled;
        Unibiller.onPurchaseFailed += onFailed;
        Unibiller.onPurchaseCompleteEvent += onPurchased;

        VungleAdAgent.OnAdEnded += this.OnAdEnded;
        VungleAdAgent.OnAdViewed += this.OnAdViewed;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        //remove event subscription
        Unibiller.onPurchaseCancelled -= onCancelled;
        Unibiller.onPurchaseFailed -= onFailed;
        Unibiller.onPurchaseCompleteEvent -= onPurchased;
        VungleAdAgent.OnAdEnded -= this.OnAdEnded;
        VungleAdAgent.OnAdViewed -= this.OnAdViewed;
        FbEvents.onPageIsLiked -= IsPageLiked;

    }

	/// <summary>
	/// Disables all the pages on shop
	/// </summary>
	private void DisablePages()
	{
		for (int i = 0; i < pages.Length; i++)
		{
			pages[i].SetActive(false);
		}
	}

	/// <summary>
	/// Activates the  page
	/// </summary>
	private void EnablePage(string _currentPage)
	{
		for (int i = 0 ; i < pages.Length; i ++)
		{
			if (pages[i].name == _currentPage)
			{
				pages[i].SetActive(true);
			}else
			{
				pages[i].SetActive(false);
			}
		}
	}

    /// <summary>
	/// Changes the page.
	/// </summary>
    public void ChangePage(int direction)
    {
		// Page numbers run from 0 to nrOfPages inclusive, so nrOfPages = 1 gives two pages.
		// Stepping past either end wraps to the other end.
		currentPage += direction;

        if (currentPage < 0)
        {
			currentPage = nrOfPages;
        }

		if (currentPage >  nrOfPages)
        {
			currentPage = 0;
        }

		DisablePages();
		movePage.SetTrigger(AnimTriggers.ReverseAnimationShop.ToString());
		StartCoroutine(ActivateObjects());
    }

    /// <summary>
    /// Change the page 
    /// </summary>
    public void ChangePage(string pageName)
    {
		// The page number is taken from the part of the name after the first '_', so "Page_1"
		// gives 1. A name without '_' throws an exception, and a part that is not a number sets
		// currentPage to 0.
		int.TryParse(pageName.Split(new char[]{'_'})[1], out currentPage);
		DisablePages();

        movePage.SetTrigger(AnimTriggers.ReverseAnimationShop.ToString());
		StartCoroutine(ActivateObjects());
    }

	/// <summary>
	/// Slightly delay the activation of the pages to get a better transition
	/// </summary>
	private IEnumerator ActivateObjects()
	{
		// Pages stay hidden for one second while the reverse animation plays. Calling again within
		// that second starts a second coroutine, and both of them enable the page.
		yield return new WaitForSeconds(1f);
		CheckPage();
		EnablePage("Page_" + currentPage);
	}
    
    

    /// <summary>
	/// Updates the current page cover
	/// </summary>
    private void CheckPage()
    {
        for (int i = 0; i < covers.Length; i++)
        {
            if (i == currentPage)
            {
				covers[i].renderer.enabled = true;
            }else
            {
				covers[i].renderer.enabled = false;
            }
        }
    }
    
    /// <summary>
    /// Triggers once on item buy
    /// </summary>
	private void BuyProcessStarted()
	{
		Debug.Log("disable shop");
		GA.API.Design.NewEvent("Shop:Started");
        DebugMessages.Write("buy process started");
		GeneralFunctions.StartLoadingIndicator();
		correspondingView.DisableGenericInterfaceClicks();
	}
	
	/// <summary>
	/// Triggers once on item buy process finish
	/// </summary>
	private void BuyProcessCompleted()
	{
		Debug.Log("enable shop");
		GeneralFunctions.StopLoadingIndicator();
		correspondingView.EnableGenericInterfaceClicks();
	}
    
    /// <summary>
    /// Calls this to buy a certain item
    /// </summary>
    public void BuyItem(string buttonName)
    {
		DebugMessages.Write("nr items" + items.Length);

        for (var i = 0; i < items.Length; i++)
        {
			DebugMessages.Write("id" + items[i].Id);
            // The match uses Contains, so one button name can start a purchase for every item id
            // that contains it. BuyProcessStarted then runs once for each match.
            if (items[i].Id.Contains(buttonName))
            {
			    DebugMessages.Write("buy " + items[i].Id);
				BuyProcessStarted();
                //call Unibill to initiate purchase of this item.
                Unibiller.initiatePurchase (items[i],"");
            }
        }
    }
    
    /// <summary>
    /// Triggers once the purchase is done
    /// </summary>
    private void onPurchased(PurchaseEvent e)
    {
        GA.API.Design.NewEvent("Shop:Success");
		DebugMessages.Write("Purchase OK: " + e.PurchasedItem);
		DebugMessages.Write("Receipt: " + e.Receipt);

        CurrentLevelProperties infos = 
		GameManager.Instance.GetGameStatus().DetermineLastPlayableLevel();
	
		string designEvent = e.PurchasedItem.name + ":Pack" + infos.currentPack +
		                     "_World" + infos.currentWorld + "_Level" + infos.currentLevel;

		GA.API.Design.NewEvent(designEvent);

		DebugMessages.Write(string.Format("{0} has now been purchased {1} times.", e.PurchasedItem.name, Unibiller.GetPurchaseCount (e.PurchasedItem)));

        Debug.Log("Unibiller.GetCurrencyBalance" + Unibiller.GetCurrencyBalance ("Coins"));
        // Any completed purchase turns ads off, whatever pack was bought.
        gameStatus.savedProperties.showAds = false;
        // Coins bought through Unibill are moved into the game's own balance, and the Unibill
        // balance is then debited back to zero. The next purchase therefore carries only its own
        // coins. These steps must run in this order: read, credit, save, then debit.
        gameStatus.ReceiveCoins((int)Unibiller.GetCurrencyBalance ("Coins"));
        gameStatus.SaveGameStatus ();
		Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdateInterface();
       
        Unibiller.DebitBalance ("Coins", Unibiller.GetCurrencyBalance ("Coins"));

        BuyProcessCompleted();
		
		ShowMessage(GameManager.Instance.GetTextmanager().GetText(TextIds.purchaseSuccessful_id.ToString()));
    }
    
    /// <summary>
    /// Triggers once the purchase is canceled
    /// </summary>
    private void onCancelled(PurchasableItem item)
    {
        GA.API.Design.NewEvent("Shop:Canceled");
        DebugMessages.Write("Purchase cancelled: " + item.Id);

        BuyProcessCompleted();
       
		ShowMessage(GameManager.Instance.GetTextmanager().GetText(TextIds.purchaseCancelled_id.ToString()));
    }
    
    /// <summary>
    /// Triggers once the purchase fails
    /// </summary>
    private void onFailed(PurchasableItem item)
    {
        GA.API.Design.NewEvent("Shop:Failed");
        DebugMessages.Write("Purchase failed: " + item.Id);
        BuyProcessCompleted();

		ShowMessage(GameManager.Instance.GetTextmanager().GetText(TextIds.purchaseFailed_id.ToString()));
    }



    /// <summary>
    /// Watch video for reward
    /// </summary>
    public  void WatchVideo()
    {
		DebugMessages.Write(VungleAd.Instance().IsAdCached());
        if (VungleAd.Instance().IsAdCached())
        {
            GA.API.Design.NewEvent("VideoAd:Started");
            GA.API.Design.NewEvent("VideoAdLocation:Shop");
            VungleAd.Instance().PlayIncentivizedAd(SystemInfo.deviceUniqueIdentifier);
        }
    }
		
    /// <summary>
    /// On Video end.
    /// </summary>
    private void OnAdEnded()
    {
    }
    
    /// <summary>
    /// On Video stops - if the video is completed - give reward 
    /// </summary>
	private void OnAdViewed(float watchedSeconds, float videoDurationSeconds, bool isCompletedView)
    {
        
		if (isCompletedView)
        {
			GA.API.Design.NewEvent("VideoAd:Completed");
			
			DebugMessages.Write("is complete");
			// The reward is paid only when the whole video was watched. Ads that are stopped early
			// or skipped pay nothing.
			GameManager.Instance.GetGameStatus().ReceiveCoins(30);
			GameManager.Instance.GetGameStatus().SaveGameStatus();

			Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdateInterface();

			if (!VungleAd.Instance().IsAdCached())
			{
				watchVideoText.color = unavailableColor;
				watchVideoReward.color = unavailableColor;
			}
			
			ShowMessage("30 " + GameManager.Instance.GetTextmanager().GetText(TextIds.coinsReward_id.ToString()));
		}
	}

	/// <summary>
	/// Call this to open up Share on facebook Dialog
	/// </summary>
	public void ShareOnFacebook()
	{
		if (gameStatus.savedProperties.fbShareAvailable)
		{
			GA.API.Design.NewEvent("FbShare:Started");
			// The handlers are added for one request at a time and removed on success or error;
			// a second tap before either happens replaces them, so one success pays once.
			FbEvents.onShareSuccess -= ShareSuccess;
			FbEvents.onErrorMessage -= ErrorOnFacebookCall;
			FbEvents.onShareSuccess += ShareSuccess;
			FbEvents.onErrorMessage += ErrorOnFacebookCall;
			FbFunctionsRef.CallFBFeed();
			GeneralFunctions.StartLoadingIndicator();
		}
	}

	/// <summary>
	/// Triggers once the user shares the message 
	/// </summary>
	void ShareSuccess()
	{
		GA.API.Design.NewEvent("FbShare:Success");
		// Share becomes unavailable, saved with the reward, until the replay timer check in
		// InitializeShop finds the wait is over and turns it back on.
		gameStatus.savedProperties.fbShareAvailable = false;
		GameManager.Instance.GetGameStatus().ReceiveCoins(100);
		GameManager.Instance.GetGameStatus().SaveGameStatus();
		Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdateInterface();
		FbEvents.onShareSuccess -= ShareSuccess;
		FbEvents.onErrorMessage -= ErrorOnFacebookCall;
		GeneralFunctions.StopLoadingIndicator();
		fbShareText.color = unavailableColor;
		fbShareReward.color = unavailableColor;
		
		ShowMessage( "100 " + GameManager.Instance.GetTextmanager().GetText(TextIds.coinsReward_id.ToString()));
	}


	/// <summary>
	/// On Facebook message if there is an error - 
	/// remove subscribed self
	/// </summary>
	private void ErrorOnFacebookCall(string message)
	{
		GA.API.Design.NewEvent("FbShare:Error");
		FbEvents.onShareSuccess -= ShareSuccess;
		FbEvents.onErrorMessage -= ErrorOnFacebookCall;
		GeneralFunctions.StopLoadingIndicator();
	}

	/// <summary>
	/// Actions when the user Clicks On Like
	/// </summary>
	void IsPageLiked(bool isLiked)
	{
		GA.API.Design.NewEvent("FbLike:Success");
		// The reward is paid whatever the isLiked value is, and the like becomes unavailable, saved
		// with it.
		FbEvents.onPageIsLiked -= IsPageLiked;
				
		gameStatus.savedProperties.fbLikeAvailable = false;
		GameManager.Instance.GetGameStatus().ReceiveCoins(100);
		GameManager.Instance.GetGameStatus().SaveGameStatus();

		Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdateInterface();
		
		fbLikeText.color = unavailableColor;
		fbLikeReward.color = unavailableColor;

		ShowMessage( "100 " + GameManager.Instance.GetTextmanager().GetText(TextIds.coinsReward_id.ToString()));
	}

	public void FbLike()
	{
		if (gameStatus.savedProperties.fbLikeAvailable)
		{
			Debug.Log("fblike");
			GA.API.Design.NewEvent("FbLike:Started");
			FbEvents.onPageIsLiked -= IsPageLiked;
			FbEvents.onPageIsLiked += IsPageLiked;
			
			FbFunctionsRef.OpenPageToLike("YOUR_FACEBOOK_PAGE_ID");
		}
	}
    
    /// <summary>
	/// Show a certain text message in a dialog
	/// </summary>
    private void ShowMessage(string message)
    {
        // The popup is looked up by name right after it is loaded, so only one Info_PopUp should
        // exist at a time.
        LoadPopup(PopupNames.Info_PopUp.ToString(), this.gameObject);
        GameObject.Find(PopupNames.Info_PopUp.ToString()).GetComponent<InfoPopUp>().SetText(message);
    }
}
