/*
 * Drives a three-stage 3D level picker: a rotating cylinder of packs, then one of worlds, then a
 * popup for a single level, which ends by loading that level's scene. Start adds the view and
 * launches a coroutine that waits for the game's managers, reads the last playable level and spins
 * the right cylinder to it. Touches arrive through the view: a button-down marks a possible slide,
 * ScreenTouchEvent records drag positions, and ReleaseTouch turns the drag or tap into a rotation
 * or a stage change. Update watches the round platform animator, and the step array records the
 * active stage.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Object = UnityEngine.Object;

public class SelectLevelController : GenericMenuInterfaceController {

	/// <summary>
	/// Names the stages in the same order as the step array: index 0 pack, 1 world, 2 level.
	/// </summary>
	public enum ActiveStep
	{
		pack,
		world,
		level
	}
	/// <summary>
	/// Both arrows are hidden while the level popup is active and shown in the pack and world
	/// stages (see EnableSelectLevelController).
	/// </summary>
	public GameObject arrow1;
	public GameObject arrow2;
	/// <summary>
	/// Filled by the initialization coroutine; ReleaseTouch uses it to remove its handler from
	/// button-up events before loading a level.
	/// </summary>
	protected IInput inputManager;
	/// <summary>
	/// Set from saved state at start up; while either popup flag is set,
	/// EnableSelectLevelController keeps the view disabled, and EnableViewInterface clears both.
	/// </summary>
	private bool showStory = false;
	private bool showRate = false;
	private GameObject platform1ToRotate;
	private GameObject platform2ToRotate;
	private GameObject popupToRotate;
	private Animator roundPlatformAnimator;
	private ITweenAnimation tween;
	private IMultilanguage textManager;
	/// <summary>
	/// The active camera.
	/// </summary>
	private Camera activeCamera;
		
	/// <summary>
	/// The mouse vector3.
	/// </summary>
	private Vector3 mousePosition;
		
	/// <summary>
	/// The mouse initial position.
	/// </summary>
	private Vector3 mouseInitialPosition;
	/// <summary>
	/// if the slide is pressed
	/// </summary>
	private bool slidePressed = false;	
	/// <summary>
	/// if this is the first position
	/// </summary>
	private bool firstPosition;

	private bool isSlide;
	
	/// <summary>
	/// One-hot flags for the active stage: index 0 pack cylinder, 1 world cylinder, 2 level popup.
	/// Rotations and taps check these to decide which cylinder and which counter to change.
	/// </summary>
	internal bool[] step = new bool[3];
	
	/// <summary>
	/// Pack and world counters are 1-based once the first rotation has run, since saved data is
	/// indexed with value - 1; currentLevel is used 1-based as well.
	/// </summary>
	private int currentPack;
	private int currentWorld;
	private int currentLevel;
	private int numberOfWorlds;
	private int numberOfPacks;
	/// <summary>
	/// Minimum horizontal drag, in GUI camera world units, that counts as a slide; smaller
	/// movements are treated as taps.
	/// </summary>
	private float offsetSlide = 0.1f;
	/// <summary>
	/// 0.2 equals 1 / numberOfPacks (5) and 0.33333334 equals 1 / numberOfWorlds (3); every
	/// rotation amount is a multiple of one of these.
	/// </summary>
	private float anglePack = 0.2f;
	private float angleWorld = 0.33333334f;
	private int currentNumberOfObjects;
	private int numberOfObjects;
	/// <summary>
	/// Set when a World_ or Pack button is pressed and cleared by a Level_ press; ReleaseTouch only
	/// opens a level popup while it is false.
	/// </summary>
	private bool isMoving = false;
	private bool isCurrentLevel = false;
	private bool viewIsEnabled;
	/// <summary>
	/// Each flag is set once when Update sees its animator state finish, so the breadcrumb and
	/// popups run once per entry into that state; entering another state clears the others.
	/// </summary>
	private bool packIsActive;
	private bool worldIsActive;
	private bool levelIsActive;
	/// <summary>
	/// 1-based index of the pack holding the last playable level; when that pack is tapped again
	/// its saved world is restored instead of world 0.
	/// </summary>
	private int initialPack;
	private GameStatus gameStatus;
	private LevelSelectObjects levelSelectObjects;
	private Color initialColorPack;
	private Color initialColorWorld;
	private Color initialColorLevel;
	private CurrentLevelProperties currentLevelPropetries;
	
	public override void Start () 
	{
		// Sets the asset loader used by LoadNewScene and the interface name from the tag.
		base.Start();
		// Green marks unlocked but unfinished world titles and level texts; white is for
		// unfinished level buttons (see CheckWorldStatus).
		initialColorPack = new Color(0.0f,1.0f,0.129f,1.0f);
		initialColorWorld = new Color(0.0f,1.0f,0.129f,1.0f);
		initialColorLevel = new Color(1.0f,1.0f,1.0f,1.0f);
		// correspondingView, which the enable and disable helpers call, comes from this view.
		gameObject.AddComponent<SelectLevelView>();
		// Must match the 3 world slots and 5 pack slots on the cylinders; the rotation counters
		// wrap at these values.
		numberOfWorlds = 3;
		numberOfPacks = 5;
		isCurrentLevel = false;
		isMoving = false;
		isSlide = false;
		firstPosition = false;
		slidePressed = false;
		Singleton <MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().ChangeInterfaceName(TextIds.nameSelectLevel_id, true);
		// The rest of setup waits on managers that may not exist yet, so it runs as a coroutine.
		StartCoroutine(InitializeSelectLevelController());
	}

	private IEnumerator InitializeSelectLevelController()
	{
		// Each manager is polled once per frame until GameManager returns it, so setup can finish
		// several frames after Start.
		tween = Singleton <GameManager>.Instance.GetTweenAnimationManager();
		while(tween == null)
		{
			tween = Singleton<GameManager>.Instance.GetTweenAnimationManager();
			yield return null;
		}
		inputManager = Singleton <GameManager>.Instance.GetInputManager();
		while(inputManager == null)
		{
			inputManager = Singleton <GameManager>.Instance.GetInputManager();
			yield return null;
		}
		textManager = Singleton<GameManager>.Instance.GetTextmanager();
		while(textManager == null)
		{
			textManager = Singleton <GameManager>.Instance.GetTextmanager();
			yield return null;
		}

		roundPlatformAnimator = GameObject.Find("RoundPlatform").GetComponent<Animator>();
		gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
		// Holds 0-based pack, world and level indexes of the last playable level; the branches
		// below convert them to the 1-based counters.
		currentLevelPropetries = gameStatus.DetermineLastPlayableLevel();
		
		Singleton<GameManager >.Instance.GetSoundManager().AddLoopSound(SoundNames.LS_Music, true, true);
		levelSelectObjects = roundPlatformAnimator.gameObject.GetComponent<LevelSelectObjects>();
		levelSelectObjects.SetNames();
		// showPack false opens straight on the world cylinder of the last played pack; otherwise
		// the pack cylinder is shown.
		if(!gameStatus.showPack)
		{
			platform2ToRotate = GameObject.Find("Cylinder2ToRotate");
			while(platform2ToRotate == null)
			{
				platform2ToRotate = GameObject.Find("Cylinder2ToRotate");
				yield return null;
			}
			step[0] = false;
			step[1] = true;
			step[2] = false;
			// currentPack is made 1-based before CheckWorldStatus, which indexes Packs[currentPack
			// - 1]. currentWorld stays 0-based because RotateRight increments it: a saved world 2
			// rotates by 2 × angleWorld and leaves currentWorld at 3.
			currentPack = currentLevelPropetries.currentPack + 1;
			initialPack = currentPack;
			currentWorld = currentLevelPropetries.currentWorld;
			currentLevel = currentLevelPropetries.currentLevel + 1;
			CheckWorldStatus();
			RotateRight(platform2ToRotate, currentWorld * angleWorld);
		}
		else
		{
			// Here currentPack stays 0-based and RotateRight's increment makes it 1-based, so
			// initialPack is set to that final value now. E.g. saved pack 1 rotates by 0.2 and
			// ends with currentPack 2.
			currentPack = currentLevelPropetries.currentPack;
			initialPack = currentPack + 1;
			currentWorld = currentLevelPropetries.currentWorld;
			currentLevel = currentLevelPropetries.currentLevel + 1;
			CheckPackStatus();
			platform1ToRotate = GameObject.Find("Cylinder1ToRotate");
			while(platform1ToRotate == null)
			{
				platform1ToRotate = GameObject.Find("Cylinder1ToRotate");
				yield return null;
			}
			// Rotation is reset so the relative RotateBy below lands on the absolute slot.
			platform1ToRotate.transform.localEulerAngles = Vector3.zero;
			step[0] = true;
			step[1] = false;
			step[2] = false;
			RotateRight(platform1ToRotate, currentPack * anglePack);
		}		
		// For the first pack the story flag comes from the saved per-pack array and is cleared
		// there, so it shows only once; other packs use the session flag.
		if(currentLevelPropetries.currentPack==0)
		{
			showStory = gameStatus.savedProperties.showStory[0];
			gameStatus.savedProperties.showStory[0] = false;
		}
		else
			showStory = gameStatus.showStory;
		// The rate popup is armed only when the saved counter is exactly 5 or 25 and the player
		// hasn't opted out.
		if(gameStatus.savedProperties.currentNumber==5||gameStatus.savedProperties.currentNumber==25)
		{
			Debug.Log("ce mama masii??? " + gameStatus.savedProperties.neveShowRate);
			if(!gameStatus.savedProperties.neveShowRate)
			{
				Debug.Log("eu is true");
				showRate = true;
			}
		}
	}
	
	public override void EnableViewInterface (Object parent)
	{
		// Clears both popup flags so EnableSelectLevelController stops holding the view disabled,
		// and stores the cleared story flag back.
		showStory = false;
		showRate = false;
		gameStatus.showStory = showStory;
		base.EnableViewInterface (parent);
	}
	
	/// <summary>
	/// Leaving the screen disables the view as well.
	/// </summary>
	private void OnDisable()
	{
		DisableSelectLevelController();
	}
	
	private void Update()
	{
		if(roundPlatformAnimator)
		{
			// normalizedTime above 1 means the state's animation has played through once; only
			// then are the path, arrows, view and any story or rate popup enabled.
			if(roundPlatformAnimator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Platform_Cylinder1"))
			{
				if(roundPlatformAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1.0f && packIsActive == false)
				{
					packIsActive = true;
					Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdatePath(textManager.GetText("pack" + currentPack + "Name_id"));
					worldIsActive = false;
					levelIsActive = false;
					EnableSelectLevelController();
					if (showStory)
					{
						Singleton<GameManager>.Instance.GetAssetLoader().LoadPopup(PopupNames.StoryTelling_Popup.ToString(), gameObject);
					}
					if(showRate)
					{
						Singleton<GameManager>.Instance.GetAssetLoader().LoadPopup(PopupNames.Rate_Popup.ToString(), gameObject);
					}
				}
			}
			
			// Same as above for the world cylinder; the breadcrumb gains the world name and
			// number.
			if(roundPlatformAnimator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Platform_CylinderNo2"))
			{
				if(roundPlatformAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1.0f && worldIsActive == false)
				{
					worldIsActive = true;
					Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdatePath(textManager.GetText("pack" + currentPack + "Name_id") + " / " + textManager.GetText(TextIds.world_id.ToString()) + " " + currentWorld);
					packIsActive = false;
					levelIsActive = false;
					EnableSelectLevelController();
					if(showRate)
					{
						Debug.Log("show rate");
						Singleton<GameManager>.Instance.GetAssetLoader().LoadPopup(PopupNames.Rate_Popup.ToString(), gameObject);
					}
				}
			}

			// The level popup state shows the full pack / world / level path; arrows get hidden
			// because levelIsActive is set before EnableSelectLevelController runs.
			if(roundPlatformAnimator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Platform_CylinderNo2_PopUp"))
			{
				if(roundPlatformAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1.0f && levelIsActive == false)
				{
					worldIsActive = false;
					packIsActive = false;
					levelIsActive = true;
					Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdatePath(textManager.GetText("pack" + currentPack + "Name_id") + " / " + textManager.GetText(TextIds.world_id.ToString()) + " " + currentWorld + " / " + textManager.GetText(TextIds.level_id.ToString()) + " " + currentLevel);
					EnableSelectLevelController();
				}
			}
		}
	}
	
	public void DisableSelectLevelController()
	{
		correspondingView.DisableGenericInterfaceView();
	}
	
	/// <summary>
	/// Called after each finished animation, tween and touch release.
	/// </summary>
	private void EnableSelectLevelController()
	{
		if(levelIsActive)
		{
			arrow1.SetActive(false);
			arrow2.SetActive(false);
		}
		else
		{
			arrow1.SetActive(true);
			arrow2.SetActive(true);
		}
		// While a story or rate popup is due, the view stays disabled so the screen takes no input
		// behind it.
		if(!showStory && !showRate)
			correspondingView.EnableGenericInterfaceView();
	}
	
	/// <summary>
	/// Clears all three flags so Update treats the next finished state as new.
	/// </summary>
	private void ResetAll()
	{
		packIsActive = false;
		worldIsActive = false;
		levelIsActive = false;
	}

	/// <summary>
	/// Records what a press started; the actual action happens in ReleaseTouch. Pack and World_
	/// presses may begin a drag, so they set isMoving, which blocks level selection.
	/// </summary>
	public void PerformButtonDownActions3D(Object button)
	{
		if(button.name.Contains("World_"))
		{
			slidePressed = true;
			isMoving = true;
		}
		
		if(button.name.Contains("Pack"))
		{
			slidePressed = true;
			isMoving = true;
		}
		
		if(button.name == "RoundProjection")
		{
			slidePressed = true;
		}
		
		if(button.name.Contains("Level_"))
		{
			slidePressed = true;
			isMoving = false;
			// The number after the first underscore becomes currentLevel, e.g. Level_4 gives 4,
			// which is later used as the 1-based level.
			Int32.TryParse(button.name.Split( new char[]{'_'})[1],out currentLevel);
			if(currentLevel == -1)
			{
				Debug.LogError("Redenumeste butonul de currentLevel");
			}
		}
		
		// Only the CurrentLevel button arms the scene load in ReleaseTouch.
		if(button.name == "CurrentLevel")
		{
			isCurrentLevel = true;
		}
	}
	/// <summary>
	/// Screens the touch event.
	/// </summary>
	/// <param name='position'>
	/// Position.
	/// </param>
	public void ScreenTouchEvent(Vector2 position)
	{
	
		// Positions are tracked only between a slide-capable press and its release; the first
		// sample becomes the start point for the drag comparison.
		if(slidePressed == true)
		{
			isSlide = true;
			//find place in 3DWorld
			mousePosition = GeneralFunctions.ScreenToWorld(position, CameraManagerGlobal.guiCamera);
			if(firstPosition == false)
			{
				mouseInitialPosition = mousePosition;
				firstPosition = true;
			}
		}
	}
	
	public void ActivatePacks()
	{
		if(step[0])
		{
			GetPlatform1ToRotate();
			CheckPackStatus();
			StartCoroutine(InitialRotatePack());
		}
	}
	
	private void GetPlatform1ToRotate()
	{
		if(platform1ToRotate == null)
		{
			platform1ToRotate = GameObject.Find("Cylinder1ToRotate");
		}
	}
	
	private void GetPlatform2ToRotate()
	{
		if(platform2ToRotate == null)
		{
			platform2ToRotate = GameObject.Find("Cylinder2ToRotate");
		}
	}

	/// <summary>
	/// Turns a finished touch into an action: a drag beyond offsetSlide rotates the active
	/// cylinder; a near-stationary release on a pack opens its worlds; a release on a level in the
	/// world stage opens its popup; a release after pressing CurrentLevel in the level stage loads
	/// that level. slidePressed and firstPosition are cleared first so the next touch starts fresh.
	/// </summary>
	public void ReleaseTouch(Object button)
	{
		slidePressed = false;
		firstPosition = false;
		EnableSelectLevelController();
		if(isSlide == true)
		{
			// Dragging left by more than offsetSlide (e.g. from x 1.0 to 0.85) turns the cylinder
			// right; dragging right turns it left.
			if(mousePosition.x < mouseInitialPosition.x - offsetSlide)
			{
				if(step[0])
				{
					GetPlatform1ToRotate();
					RotateRight(platform1ToRotate, anglePack);
				}
				if(step[1])
				{
					GetPlatform2ToRotate();
					RotateRight(platform2ToRotate, angleWorld);
				}
				isSlide = false;
			}
			if(mousePosition.x > mouseInitialPosition.x + offsetSlide)
			{
				if(step[0])
				{
					GetPlatform1ToRotate();
					RotateLeft(platform1ToRotate, anglePack);
				}
				if(step[1])
				{
					GetPlatform2ToRotate();
					RotateLeft(platform2ToRotate, angleWorld);
				}
				isSlide = false;
			}
			// A release within ±offsetSlide of the start on a pack counts as a tap selecting that
			// pack.
			if(button.name.Contains("Pack_") && 
				mousePosition.x < mouseInitialPosition.x + offsetSlide &&
				mousePosition.x > mouseInitialPosition.x - offsetSlide)
			{
				if(step[0])
				{
					// A different pack opens at world 0, which RotateRight then makes world 1; the
					// pack of the last playable level reopens at its saved world.
					if (initialPack != currentPack)
					{
						currentWorld = 0;
					}
					else
					{
						currentWorld = currentLevelPropetries.currentWorld;
					}
					// The view stays disabled until Update sees the world animation finish or the
					// rotation tween completes.
					PackToWorldTransition();
					DisableSelectLevelController();
					
					CheckWorldStatus();
					GetPlatform2ToRotate();
					StartCoroutine(InitialRotateWorld());
				}
				isSlide = false;			
			}
		}
		// Level buttons open the popup only in the world stage and only when the press was on a
		// level button, not at the start of a drag.
		if(step[1] == true && isMoving == false)
		{
			if(button.name.Contains("Level_"))
			{
				WorldToLevelTransition();
				DisableSelectLevelController();
			}		
		}
		if(isCurrentLevel == true)
		{
			if(step[2] == true)
			{
				
				roundPlatformAnimator.SetTrigger(AnimTriggers.Play.ToString());

				DisableSelectLevelController();
				gameStatus.showPack = false;
				// Counters are 1-based, so the scene name uses 0-based indexes: pack 2, world 1,
				// level 3 gives Pack1_World0_Level2.
				GameStatus.currentLevel = "Pack" + (currentPack - 1) + "_World" + (currentWorld - 1) + "_Level" + (currentLevel - 1);
				// Removes this handler from onButtonUp before the scene load starts.
				inputManager.onButtonUp -= ReleaseTouch;
				LoadNewScene("Pack" + (currentPack - 1) + "_World" + (currentWorld - 1) + "_Level" + (currentLevel - 1), true, LoadingDirection.Default);
				gameStatus.SetCurrentLevel(currentPack - 1, currentWorld - 1, currentLevel - 1);
			}
		}
	}
	
	/// <summary>
	/// Waits until the world cylinder exists, then resets it and rotates from zero by currentWorld
	/// steps; RotateRight's increment turns currentWorld 0 into 1.
	/// </summary>
	private IEnumerator InitialRotateWorld()
	{
		while(platform2ToRotate == null)
		{
			GetPlatform2ToRotate();
			yield return null;
		}
		platform2ToRotate.transform.localEulerAngles = Vector3.zero;
		RotateRight(platform2ToRotate, currentWorld * angleWorld);
	}
	
	/// <summary>
	/// Returns to the pack stage at the first pack: currentPack is set to 0 and a zero rotation
	/// lets RotateRight increment it to 1. showPack is saved so the next initialization opens on
	/// packs.
	/// </summary>
	private IEnumerator InitialRotatePack()
	{
		while(platform1ToRotate == null)
		{
			GetPlatform1ToRotate();
			yield return null;
		}
		platform1ToRotate.transform.localEulerAngles = Vector3.zero;
		currentPack = 0;
		gameStatus.showPack = true;
		RotateRight(platform1ToRotate, currentPack * angleWorld);
	}
	
	/// <summary>
	/// Arrow-button equivalent of a drag: the previous button turns left and the next button turns
	/// right, on whichever cylinder is active.
	/// </summary>
	public void RotateSlides(string button)
	{
		if(button == AllButtons.PreviousWorldButton_LevelSelect.ToString())
		{
			if(step[0])
			{
				GetPlatform1ToRotate();
				RotateLeft(platform1ToRotate, anglePack);
			}
			if(step[1])
			{
				GetPlatform2ToRotate();
				RotateLeft(platform2ToRotate, angleWorld);
			}
		}
		if(button == AllButtons.NextWorldButton_LevelSelect.ToString())
		{
			if(step[0])
			{
				GetPlatform1ToRotate();
				RotateRight(platform1ToRotate, anglePack);
			}
			if(step[1])
			{
				GetPlatform2ToRotate();
				RotateRight(platform2ToRotate, angleWorld);
			}
		}
	}
	
	/// <summary>
	/// Starts a 0.3 s linear RotateBy tween of -angle that calls TweenComplete on this object when
	/// done; the view is disabled in the meantime.
	/// </summary>
	public void RotateLeft(GameObject objectToRotate, float angle)
	{
		Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.LS_RotatePanel, false);
		DisableSelectLevelController();
		tween.MakeTween(MoveTween.RotateBy, objectToRotate, 0.0f, -angle, 0.0f, 0.3f, 
			iTween.EaseType.linear, false, "TweenComplete", gameObject, 0.0f, string.Empty);
		// Steps the active stage's counter down, wrapping 1 to numberOfWorlds or numberOfPacks,
		// then shows the slot left behind and the one arrived at; next is -1 for a single step.
		if(step[1])
		{
			currentWorld --;
			if(currentWorld < 1)
			{
				currentWorld = numberOfWorlds;
			}
			ActivateWorldObjects((int) (- angle / angleWorld));
		}
		else if(step[0])
		{
			currentPack --;
			if(currentPack < 1)
			{
				currentPack = numberOfPacks;
			}
			ActivatePackObjects((int) (- angle / anglePack));
		}
	}
	
	/// <summary>
	/// Mirror of RotateLeft with a positive angle: counters step up and wrap back to 1 after the
	/// last slot. The sound call is wrapped so an exception there doesn't stop the rotation.
	/// </summary>
	public void RotateRight(GameObject objectToRotate, float angle)
	{
		try
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.LS_RotatePanel, false);
		}
		catch(Exception)
		{
		}
		DisableSelectLevelController();
		tween.MakeTween(MoveTween.RotateBy, objectToRotate, 0.0f, angle, 0.0f, 0.3f, 
			iTween.EaseType.linear, false, "TweenComplete", gameObject, 0.0f, string.Empty);
		if(step[1])
		{
			currentWorld ++;
			
			if(currentWorld > numberOfWorlds)
			{
				currentWorld = 1;
			}
			ActivateWorldObjects((int) (angle / angleWorld));
		}
		if(step[0])
		{
			currentPack ++;
			if(currentPack > numberOfPacks)
			{
				currentPack = 1;
			}
			ActivatePackObjects((int) (angle / anglePack));
		}
	}
	
	/// <summary>
	/// Plays the reverse cylinder animation only when coming from the pack cylinder, then switches
	/// the step flags to the world stage.
	/// </summary>
	public void PackToWorldTransition()
	{
		if(gameStatus.showPack==true)
			roundPlatformAnimator.SetTrigger(AnimTriggers.StartReverseCylinder2.ToString());
		MakeTransition();
	}
	
	private void MakeTransition()
	{
		GetPlatform2ToRotate();
		step[0] = false;
		step[1] = true;
		step[2] = false;
		slidePressed = false;
	}
	
	public void WorldToLevelTransition()
	{
		roundPlatformAnimator.SetTrigger(AnimTriggers.StartSelectedLevel.ToString());
		StartCoroutine("MakeTransition2");
	}
	
	/// <summary>
	/// Waits for the popup object, fills it from the selected level's saved data (number, saved
	/// time, coins collected over total) and only then enters the level stage.
	/// </summary>
	private IEnumerator MakeTransition2()
	{
		popupToRotate = GameObject.Find("PopUpToRotate");
		while(popupToRotate == null)
		{
			popupToRotate = GameObject.Find("PopUpToRotate");
			yield return null;
		}
		GameObject.Find("PackNameText").GetComponent<TextMesh>().text = currentLevel.ToString();
		GameObject.Find("LevelTimeText").GetComponent<TextMesh>().text = TimeManager.FormatTime(gameStatus.savedProperties.Packs[currentPack-1].worlds[currentWorld-1].levels[currentLevel-1].levelTime);
		 // Coins show as collected/total, e.g. total 10 and remaining 3 give 7/10; a level with
		 // both values 0 shows 0.
		 if (gameStatus.savedProperties.Packs[currentPack-1].worlds[currentWorld-1].levels[currentLevel-1].remainingCoins == 0 &&
		gameStatus.savedProperties.Packs[currentPack-1].worlds[currentWorld-1].levels[currentLevel-1].totalCoins == 0)
		{
			GameObject.Find("LevelCoinsText").GetComponent<TextMesh>().text = "0";
		}
		else
		{
			GameObject.Find("LevelCoinsText").GetComponent<TextMesh>().text =(gameStatus.savedProperties.Packs[currentPack-1].worlds[currentWorld-1].levels[currentLevel-1].totalCoins-gameStatus.savedProperties.Packs[currentPack-1].worlds[currentWorld-1].levels[currentLevel-1].remainingCoins ).ToString() + "/" + gameStatus.savedProperties.Packs[currentPack-1].worlds[currentWorld-1].levels[currentLevel-1].totalCoins.ToString();
		}
		step[0] = false;
		step[1] = false;
		step[2] = true;
		slidePressed = false;
	}
	/// <summary>
	/// Tween callback named in MakeTween: re-enables the controls, refreshes the breadcrumb and
	/// calls the activation helper with next 0, which leaves only the current slot visible.
	/// </summary>
	private void TweenComplete()
	{
		EnableSelectLevelController();
		if(step[0])
		{
			Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdatePath(textManager.GetText("pack" + currentPack + "Name_id"));
			ActivatePackObjects(0);
		}
		if(step[1])
		{
			Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdatePath(textManager.GetText("pack" + currentPack + "Name_id") + " / " + textManager.GetText(TextIds.world_id.ToString()) + " " + currentWorld);
			ActivateWorldObjects(0);
		}
	}
	/// <summary>
	/// Locked packs are drawn at half alpha and lose their collider so they can't be tapped;
	/// finished packs are drawn opaque; other packs keep their current colours.
	/// </summary>
	private void CheckPackStatus()
	{
		for (int i = 0; i < gameStatus.savedProperties.Packs.Count; i ++)
		{
			if(gameStatus.savedProperties.Packs[i].locked)
			{
				levelSelectObjects.levelSelectPacks[i].text.renderer.material.color = new Color(1.0f,1.0f,1.0f,0.5f);
				levelSelectObjects.levelSelectPacks[i].packText.renderer.material.color = new Color(1.0f,1.0f,1.0f,0.5f);
				levelSelectObjects.levelSelectPacks[i].phaseNameText.renderer.material.color = new Color(1.0f,1.0f,1.0f,0.5f);
				levelSelectObjects.levelSelectPacks[i].storyText.renderer.material.color = new Color(1.0f,1.0f,1.0f,0.5f);
				levelSelectObjects.levelSelectPacks[i].collider.enabled = false;
			}
			else if(gameStatus.savedProperties.Packs[i].done)
			{
				levelSelectObjects.levelSelectPacks[i].text.renderer.material.color = new Color(1.0f,1.0f,1.0f,1.0f);
				levelSelectObjects.levelSelectPacks[i].packText.renderer.material.color = new Color(1.0f,1.0f,1.0f,1.0f);
				levelSelectObjects.levelSelectPacks[i].storyText.renderer.material.color = new Color(1.0f,1.0f,1.0f,1.0f);
				levelSelectObjects.levelSelectPacks[i].phaseNameText.renderer.material.color = new Color(1.0f,1.0f,1.0f,1.0f);
			}
		}
	}
	
	/// <summary>
	/// next is how many slots the last rotation moved (+1 right, -1 left, 0 after the tween).
	/// previousPack is the 0-based slot left behind, wrapped into range: at currentPack 1 after a
	/// right step, 1 - 1 - 1 = -1 becomes the last pack. The current and previous slots stay
	/// visible during the turn; all others are hidden and their tint faded to 0.1 alpha.
	/// </summary>
	private void ActivatePackObjects(int next)
	{
		int previousPack = currentPack - 1 - next;
		if(previousPack >= gameStatus.savedProperties.Packs.Count)
		{
			previousPack = 0;
		}
		if(previousPack < 0)
		{
			previousPack = gameStatus.savedProperties.Packs.Count - 1;
		}
		for (int i = 0; i < gameStatus.savedProperties.Packs.Count; i ++)
		{
			if(i == currentPack - 1 || i == previousPack)
			{
				levelSelectObjects.levelSelectPacks[i].text.SetActive(true);
				levelSelectObjects.levelSelectPacks[i].packText.SetActive(true);
				levelSelectObjects.levelSelectPacks[i].storyText.SetActive(true);
				levelSelectObjects.levelSelectPacks[i].phaseNameText.SetActive(true);
				levelSelectObjects.levelSelectPacks[i].collider.gameObject.renderer.material.SetColor("_TintColor",new Color(1.0f,1.0f,1.0f,0.463f));
			}
			else
			{
				levelSelectObjects.levelSelectPacks[i].text.SetActive(false);
				levelSelectObjects.levelSelectPacks[i].packText.SetActive(false);
				levelSelectObjects.levelSelectPacks[i].storyText.SetActive(false);
				levelSelectObjects.levelSelectPacks[i].phaseNameText.SetActive(false);
				levelSelectObjects.levelSelectPacks[i].collider.gameObject.renderer.material.SetColor("_TintColor",new Color(1.0f,1.0f,1.0f,0.1f));
			}
		}
	}
	
	/// <summary>
	/// Same scheme for the worlds of the current pack, also toggling each world's level buttons
	/// through ActivateRestOfTheObjects.
	/// </summary>
	private void ActivateWorldObjects(int next)
	{
		int previousWorld = currentWorld - 1 - next;
		if(previousWorld >= gameStatus.savedProperties.Packs[currentPack-1].worlds.Count)
		{
			previousWorld = 0;
		}
		if(previousWorld < 0)
		{
			previousWorld = gameStatus.savedProperties.Packs[currentPack-1].worlds.Count - 1;
		}
		for (int i = 0; i < gameStatus.savedProperties.Packs[currentPack-1].worlds.Count; i ++)
		{
			if(i == currentWorld - 1 || i == previousWorld)
			{
				levelSelectObjects.levelSelectWorld[i].titleText.SetActive(true);
				levelSelectObjects.levelSelectWorld[i].bg.renderer.material.SetColor("_TintColor",new Color(1.0f,1.0f,1.0f,0.463f));
				ActivateRestOfTheObjects(i, true);
			}
			else
			{
				levelSelectObjects.levelSelectWorld[i].titleText.SetActive(false);
				levelSelectObjects.levelSelectWorld[i].bg.renderer.material.SetColor("_TintColor",new Color(1.0f,1.0f,1.0f,0.1f));
				ActivateRestOfTheObjects(i, false);
			}
		}
	}
	
	/// <summary>
	/// Only level slots that have saved data are toggled; extra slots stay as CheckWorldStatus left
	/// them.
	/// </summary>
	private void ActivateRestOfTheObjects(int currentItem, bool state)
	{
		for(int i = 0; i < levelSelectObjects.levelSelectWorld[currentItem].levels.Length; i ++)
		{
			if(i < gameStatus.savedProperties.Packs[currentPack-1].worlds[currentItem].levels.Count)
			{
				levelSelectObjects.levelSelectWorld[currentItem].levels[i].transform.parent.gameObject.SetActive(state);		
			}
		}
	}
	
	/// <summary>
	/// Colours each world title by status (half alpha if locked, opaque if done, green otherwise)
	/// and sets each level slot: locked levels lose their collider and show the lock marker, done
	/// levels show the done marker, and open levels show the selected marker. Slots beyond the
	/// saved level count are hidden.
	/// </summary>
	private void CheckWorldStatus()
	{
		for (int i = 0; i < gameStatus.savedProperties.Packs[currentPack-1].worlds.Count; i ++)
		{
			if(gameStatus.savedProperties.Packs[currentPack-1].worlds[i].locked)
			{
				levelSelectObjects.levelSelectWorld[i].titleText.renderer.material.color = new Color(1.0f,1.0f,1.0f,0.5f);
			}
			else if(gameStatus.savedProperties.Packs[currentPack-1].worlds[i].done)
			{
				levelSelectObjects.levelSelectWorld[i].titleText.renderer.material.color = new Color(1.0f,1.0f,1.0f,1.0f);
			}
			else
			{
				levelSelectObjects.levelSelectWorld[i].titleText.renderer.material.color = initialColorWorld;
			}
			for(int j = 0; j < levelSelectObjects.levelSelectWorld[i].levels.Length; j ++)
			{
				if(j < gameStatus.savedProperties.Packs[currentPack-1].worlds[i].levels.Count)
				{
					if(gameStatus.savedProperties.Packs[currentPack-1].worlds[i].levels[j].levelLocked)
					{
						levelSelectObjects.levelSelectWorld[i].levels[j].collider.enabled = false;
						levelSelectObjects.levelSelectWorld[i].levels[j].renderer.material.color = new Color(1.0f,1.0f,1.0f,0.5f);
						levelSelectObjects.levelSelectWorld[i].texts[j].renderer.material.color = new Color(1.0f,1.0f,1.0f,0.5f);
						levelSelectObjects.levelSelectWorld[i].locked[j].SetActive(true);
						levelSelectObjects.levelSelectWorld[i].done[j].SetActive(false);
						levelSelectObjects.levelSelectWorld[i].selected[j].SetActive(false);
					}
					else if(gameStatus.savedProperties.Packs[currentPack-1].worlds[i].levels[j].levelDone)
					{
						levelSelectObjects.levelSelectWorld[i].levels[j].collider.enabled = true;
						levelSelectObjects.levelSelectWorld[i].levels[j].renderer.material.color = new Color(1.0f,1.0f,1.0f,1.0f);
						levelSelectObjects.levelSelectWorld[i].texts[j].renderer.material.color = new Color(1.0f,1.0f,1.0f,1.0f);
						levelSelectObjects.levelSelectWorld[i].locked[j].SetActive(false);
						levelSelectObjects.levelSelectWorld[i].done[j].SetActive(true);
						levelSelectObjects.levelSelectWorld[i].selected[j].SetActive(false);
					}
					else
					{
						levelSelectObjects.levelSelectWorld[i].levels[j].collider.enabled = true;
						levelSelectObjects.levelSelectWorld[i].levels[j].renderer.material.color = initialColorLevel;
						levelSelectObjects.levelSelectWorld[i].texts[j].renderer.material.color = initialColorPack;
						levelSelectObjects.levelSelectWorld[i].locked[j].SetActive(false);
						levelSelectObjects.levelSelectWorld[i].done[j].SetActive(false);
						levelSelectObjects.levelSelectWorld[i].selected[j].SetActive(true);
					}
				}
				else
				{
					levelSelectObjects.levelSelectWorld[i].levels[j].SetActive(false);
					levelSelectObjects.levelSelectWorld[i].texts[j].SetActive(false);
					levelSelectObjects.levelSelectWorld[i].locked[j].SetActive(false);
					levelSelectObjects.levelSelectWorld[i].done[j].SetActive(false);
					levelSelectObjects.levelSelectWorld[i].selected[j].SetActive(false);
				}
			}
		}
	}
}
