/*
 * Drives the in-game HUD for life, coins, XP, time and level name. Start launches a coroutine that
 * polls the level controller each frame until it returns a player controller and a time manager.
 * The coroutine then finds the HUD objects by name, resets the per-run coin and XP counters and
 * sets loadingComplete, and Update refreshes nothing until that flag is set.
 * EnableGenericInterfaceView subscribes the life, pickup and car-change handlers and
 * DisableGenericInterfaceView removes them, so damage and pickups reach the HUD only while the
 * view is enabled. A damage indicator stays visible until half a second after the latest hit,
 * timed by a countdown field that each hit resets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
public class InGameInterfaceView : GenericInterfaceView
{

    private TextMesh lifeText;

    private TextMesh coinsText;

    private TextMesh timeText;

    private TextMesh XPText;

    private ICar playerController;

    private TimeManager timeManager;
    /// <summary>
    /// Set at the end of the initialization coroutine; Update skips all HUD refreshes until then,
    /// because the text meshes and time manager are still unassigned.
    /// </summary>
    private bool loadingComplete;

    private PlayerInputView playerInputView;

    private InGameInterfaceController inGameInterfaceController;

    private GameObject healthBar;

    /// <summary>
    /// Coin total read from the game status; the coin display adds this run's pickups to it.
    /// </summary>
    private float totalCoins;

    /// <summary>
    /// True while a RemoveDamageIndicator coroutine is running, so further hits only reset the
    /// countdown instead of starting a second coroutine.
    /// </summary>
    private bool damageIsActive;

    /// <summary>
    /// Seconds left before the damage indicator hides; UpdateLife sets it to 0.5 on every hit and
    /// RemoveDamageIndicator counts it down.
    /// </summary>
    private float timeTodestroy; 

    public override void Start()
    {
        base.Start();
        StartCoroutine (InitializeInGameInterfaceView ());
    }

    /// <summary>
    /// Each wait loop yields one frame per retry, so the HUD can start before the level controller
    /// has created the player or the time manager.
    /// </summary>
    IEnumerator InitializeInGameInterfaceView()
    {
        playerController = Singleton<LevelController>.Instance.GetPlayerController();

        while(playerController == null)
        {
            playerController = Singleton<LevelController>.Instance.GetPlayerController();
            yield return null;
        }
        timeManager = Singleton<LevelController>.Instance.GetTimeManager();
        while(timeManager == null)
        {
            timeManager = Singleton<LevelController>.Instance.GetTimeManager();
            yield return null;
        }
        
        inGameInterfaceController = gameObject.GetComponent<InGameInterfaceController>();

        // Counters are reset here, after both waits, so the per-run values start from zero for
        // this level.
        totalCoins = Singleton<GameManager>.Instance.GetGameStatus().GetTotalCoins();
        LevelController.xpLocal = 0;
        LevelController.coinsLocal = 0;
        lifeText = GameObject.Find("HealthText").GetComponent<TextMesh>();
        coinsText = GameObject.Find("CoinsText").GetComponent<TextMesh>();
        timeText = GameObject.Find("TimeText").GetComponent<TextMesh>();
        XPText = GameObject.Find("XPText").GetComponent<TextMesh>();
        healthBar = GameObject.Find("Health_Bar");
        coinsText.text = LevelController.coinsLocal.ToString();
        XPText.text = LevelController.xpLocal.ToString();
        // Called after the player controller is confirmed non-null; the truck's input view is
        // prepared afterwards.
        playerController.InitializePositionForColectables();
        playerInputView = GameObject.Find("Truck").GetComponent<PlayerInputView>();
        playerInputView.InitializeButtonTransform();
        loadingComplete = true;
        // Pack, world and level are zero-based, so each gets 1 added: pack 0, world 1, level 2
        // shows as "Pack1_World2_Level3".
        GameObject.Find("LevelNameText").GetComponent<TextMesh>().text = "Pack" +(Singleton<GameManager>.Instance.GetGameStatus().GetCurretnLevelProperties().currentPack + 1)+"_World"
            + (Singleton<GameManager>.Instance.GetGameStatus().GetCurretnLevelProperties().currentWorld+1) + "_Level" + (Singleton<GameManager>.Instance.GetGameStatus().GetCurretnLevelProperties().currentLevel+1); 

       


    }

    /// <summary>
    /// Runs when the level controller swaps the car script: the pickup handler is removed from the
    /// old controller before the reference is replaced, so only the new controller calls
    /// UpdateColectables.
    /// </summary>
    private void CarScriptChanged(GenericCar currentCar)
    {
        playerController.onObjectColected -= UpdateColectables;

        playerController = Singleton<LevelController>.Instance.GetPlayerController();
        playerController.onObjectColected += UpdateColectables;
        playerController.InitializePositionForColectables();
    }

    /// <summary>
    /// A coin adds one to the run's coins, an artefact adds 100 XP and plays the experience sound,
    /// and a time bonus passes -10 to the time manager; any other pickup type changes nothing here.
    /// </summary>
    private void UpdateColectables(Colectables colectedObject)
    {
       
        if (colectedObject == Colectables.Coin)
        {
            LevelController.coinsLocal++;

        }

        if (colectedObject == Colectables.Artefact)
        {
            LevelController.xpLocal += 100;
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Collect_Experience,false);
        }

        if (colectedObject == Colectables.TimeBonus)
        {
            Debug.Log("de modificat timpul");
            timeManager.UpdateTime(-10);
        }
    }
    public override void Update()
    {
        base.Update();
        if (loadingComplete)
        {        
           
                // At zero or below the clock shows "00:00" and the level controller's OutOfTime
                // runs; at 5 seconds or less (for example 4.2) the text turns red; otherwise only
                // the formatted time is written.
                if (timeManager.GetFloatTime() <= 0)
                {
                    timeText.text = "00:00";
                    Singleton<LevelController>.Instance.OutOfTime();
                }
                else if(timeManager.GetFloatTime() <=5)
                {                
                    timeText.color = Color.red;
                    timeText.text = timeManager.GetFormatedTime(-1);
                }
                else
                {
                    timeText.text = timeManager.GetFormatedTime(-1);
                }
      
            // The display shows saved coins plus this run's pickups.
            coinsText.text = (totalCoins + LevelController.coinsLocal).ToString();
            XPText.text = LevelController.xpLocal.ToString() ;
          

        }



    
    }
 
    /// <summary>
    /// Relies on the initialization coroutine having set playerController, lifeText and healthBar.
    /// Subscriptions are added only while viewIsEnabled is false, which keeps a second enable from
    /// adding the handlers twice.
    /// </summary>
    public override void EnableGenericInterfaceView()
    {

        DebugMessages.Write("EnableGenericInterfaceView" + gameObject.name);
        // Read again after a Continue has spent coins; after the final story the run's coins are
        // already in the total.
        if (!Singleton<GameManager>.Instance.GetGameStatus().gameDone)
            totalCoins = Singleton<GameManager>.Instance.GetGameStatus().GetTotalCoins();
        if (!viewIsEnabled)
        {
            GenericCar.onLifeChanged += UpdateLife;

            playerController.onObjectColected += UpdateColectables;
            LevelController.onCarScriptChanged += CarScriptChanged;
            // Shows the current life at once, without waiting for the next onLifeChanged event;
            // the bar's x scale is life / 100, so 75 life gives 0.75.
            lifeText.text = Mathf.Round(LevelController.carLife).ToString();
            healthBar.transform.localScale = new Vector3(LevelController.carLife / 100, healthBar.transform.localScale.y, healthBar.transform.localScale.z);
        }
        base.EnableGenericInterfaceView();
    }

    public override void DisableGenericInterfaceView()
    {

        DebugMessages.Write("EnableGenericInterfaceView" + gameObject.name);
        // Unsubscribes the life, pickup and car-change handlers that EnableGenericInterfaceView adds.
        GenericCar.onLifeChanged -= UpdateLife;
        // Unsubscribes from the current playerController, which CarScriptChanged may have replaced
        // since enable.
        playerController.onObjectColected -= UpdateColectables;
        LevelController.onCarScriptChanged -= CarScriptChanged;
        base.DisableGenericInterfaceView();
    }
    public override void PerformClickActions(GameObject button)
    {
        base.PerformClickActions(button);
        // The pause menu opens only when no object named "TimeCounter(Clone)" exists; the game is
        // paused before the popup loads with this view as its parent.
        if (button.name == AllButtons.MenuButton_InGameInterface.ToString() && !GameObject.Find("TimeCounter(Clone)"))
        {
            Debug.Log("Load popup");
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.HUD_ButtonPause,false);
            Singleton<LevelController>.Instance.PauseGame();
            correspondingController.LoadPopup(PopupNames.InGameMenu_Popup.ToString(),gameObject);
           
        }

        if (button.name == AllButtons.CyneNorLogoButton.ToString())
        {
            // Navigates the embedding page through ExternalEval, with GameManager.url
            // percent-encoded as the query value.
            Application.ExternalEval("parent.location.href='http://www.gameportal.example/?utm_source=" + EncodeQueryValue(GameManager.url) + "&utm_medium=logo&utm_campaign=trucksform'");

        }

        if (button.name == AllButtons.MoreGamesButton.ToString())
        {
            Application.ExternalEval("parent.location.href='http://www.gameportal.example/?utm_source=" + EncodeQueryValue(GameManager.url) + "&utm_medium=more-games-InGameInterface&utm_campaign=trucksform'");

        }
    }

    /// <summary>
    /// Percent-encodes a string for a URL query value: it works on the UTF-8 bytes, keeps letters,
    /// digits and "-", "_", ".", "~", and writes every other byte as "%" plus two uppercase hex
    /// digits. "a b" becomes "a%20b", "é" becomes "%C3%A9", and null returns an empty string.
    /// </summary>
    private static string EncodeQueryValue(string value)
    {
        if (value == null)
        {
            return string.Empty;
        }
        StringBuilder sb = new StringBuilder();
        foreach (byte b in Encoding.UTF8.GetBytes(value))
        {
            // Each byte is cast to a char on its own, so the bytes of a multi-byte character fall
            // outside the kept ranges and are each escaped.
            char c = (char)b;
            if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '~')
            {
                sb.Append(c);
            }
            else
            {
                sb.Append('%').Append(b.ToString("X2"));
            }
        }
        return sb.ToString();
    }

    private void UpdateLife(float currentLife, bool up)
    {
        // A decrease (up false) resets the countdown to 0.5 seconds; the indicator is shown and
        // the coroutine started only if none is running already.
        if (!up)
        {
            timeTodestroy = 0.5f;
            if (!damageIsActive)
            {
                inGameInterfaceController.damageIndicator.SetActive(true);
                damageIsActive = true;
                StartCoroutine(RemoveDamageIndicator());
            }
           
        }
        // Life at or below zero shows "0" and an empty bar rather than a negative value; above
        // zero, life 42.6 shows "43" and scales the bar to 0.426.
        if (currentLife > 0)
        {
            lifeText.text = Mathf.Round(currentLife).ToString();
            healthBar.transform.localScale = new Vector3(currentLife / 100, healthBar.transform.localScale.y, healthBar.transform.localScale.z);
        }
        else
        {
            lifeText.text = "0";
            healthBar.transform.localScale = new Vector3(0, healthBar.transform.localScale.y, healthBar.transform.localScale.z);
        }


    }

    /// <summary>
    /// Subtracts the frame time each frame until the shared countdown runs out, so a hit during the
    /// wait extends the indicator, then clears the flag and hides it.
    /// </summary>
    IEnumerator RemoveDamageIndicator()
    {
        while (timeTodestroy > 0)
        {
            timeTodestroy -= Time.deltaTime;
            yield return null;
           
        }
    


            damageIsActive = false;
            inGameInterfaceController.damageIndicator.SetActive(false);
      
    }
}
