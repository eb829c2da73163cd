/*
 * Out-of-time popup offering continue, a video ad, restart or the menu. Start relabels continue as
 * "SHOP" when fewer than 30 coins are saved, dims the video texts when no ad is cached, and
 * subscribes to the ad events that OnDestroy removes. Continue checks the coins again at click
 * time: with 30 or more (for example 45) it spends 30 and resumes, otherwise it opens the shop. A
 * finished ad also resumes.
 */
using UnityEngine;

public class OutOfTimePopup : GenericPopup
{

    public TextMesh continueText;

    public TextMesh explainText;

    public TextMesh videoText;

    public TextMesh videoExplainText;

    private Color unavailableColor;


    public override void Start()
    {
        base.Start();
        if (Singleton<GameManager>.Instance.GetGameStatus().GetTotalCoins() < 30)
        {
            continueText.text = "SHOP";
            explainText.text = "You need 30 coins to continue";
        }
        // White at half alpha, applied only to the video texts when no ad is cached.
        unavailableColor = new Color(1, 1, 1, 0.5f);

        if (!VungleAd.Instance().IsAdCached())
        {
            videoText.color = unavailableColor;
            videoExplainText.color = unavailableColor;
        }

        VungleAdAgent.OnAdEnded += OnAdEnded;
        VungleAdAgent.OnAdViewed += OnAdViewed;

    }

    private void OnAdEnded()
    {
        Resume();
    }

    public override void PerformClickActions(GameObject button)
    {
        base.PerformClickActions(button);
        if (button.name == AllButtons.RestartButton_InGameLevelCompletedPopup.ToString())
        {
            loader.LoadNewScene(GameStatus.currentLevel, true, LoadingDirection.Default);
            ClosePopup();
            DisablePopup();

        }
        if (button.name == AllButtons.MenuButton_InGameLevelCompletedPopup.ToString())
        {
            Singleton<LevelController>.Instance.LoadNextGameScene();
            ClosePopup();
            DisablePopup();
        }
        if (button.name == AllButtons.WatchVideo_InGameLevelCompletedPopup.ToString())
        {
            WatchVideo();
        }

        if (button.name == AllButtons.ContinuetButton_InGameLevelCompletedPopup.ToString())
        {
            if (Singleton<GameManager>.Instance.GetGameStatus().GetTotalCoins() >= 30)
            {
                Singleton<GameManager>.Instance.GetGameStatus().BuyWithCoins(30);
                Resume();
            }
            else
            {
                // "SHOP": the shop popup takes this one's place; its close button brings it back.
                loader.LoadPopup(PopupNames.Shop_Popup.ToString(), null);
                DestroyPopup();
            }
        }

    }

    /// <summary>
    /// Does nothing when no ad is cached; otherwise it logs a design event and plays an
    /// incentivized ad tagged with the device identifier.
    /// </summary>
    public void WatchVideo()
    {
        DebugMessages.Write(VungleAd.Instance().IsAdCached());
        if (VungleAd.Instance().IsAdCached())
        {
            // GA DESIGN EVENT
            GA.API.Design.NewEvent("VideoAdLocation:OutOfTime");

            // PLAYS AN ADVERT
            VungleAd.Instance().PlayIncentivizedAd(SystemInfo.deviceUniqueIdentifier);
        }
    }


    // VUNGLE METHODS
    private void OnAdViewed(float watchedSeconds, float videoDurationSeconds, bool isCompletedView)
    {
        if (isCompletedView)
        {
        }
    }

    /// <summary>
    /// Sets parent to the in-game interface object, then lets the level controller resume after
    /// time ran out before the popup is disabled and closed.
    /// </summary>
    private void Resume()
    {
        parent = Singleton<LevelController>.Instance.inGameInterfaceGo;
        Singleton<LevelController>.Instance.ResumeOutOfTime();
        DisablePopup();
        ClosePopup();
    }


    public override void OnDestroy()
    {
        base.OnDestroy();
        VungleAdAgent.OnAdEnded -= OnAdEnded;
        VungleAdAgent.OnAdViewed -= OnAdViewed;
    }



}
