using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The level's car: drives from its IPlayerInput's held keys, transforms on the transform
/// buttons, and handles what it drives into. Trigger objects are known by their tag: a
/// Colectables name (Coin, Artefact, TimeBonus) is picked up, "Finish" ends the level,
/// "Damage" hurts the car, "Next" + a TransformMode name (e.g. "NextGun") asks for that form.
/// </summary>
public class GenericCar : MonoBehaviour, ICar
{
	public const string finishTag = "Finish";
	public const string damageTag = "Damage";
	public const string nextTransformTag = "Next";

	public event Action<Colectables> onObjectColected;
	// (life left, true when it went up)
	public static event Action<float, bool> onLifeChanged;
	// The form the level asks for next
	public static event Action<TransformMode> onNextTransform;

	public float speed = 6f;			// units per second
	public float climbSpeed = 4f;		// helicopter, units per second
	public float tiltSpeed = 90f;		// degrees per second
	public float damage = 20f;			// life lost per hit

	private IPlayerInput playerInput = new PlayerInputController();
	private TransformController transformController;
	private List<Keys> heldKeys = new List<Keys>();
	private List<GameObject> coins = new List<GameObject>();
	private List<GameObject> colected = new List<GameObject>();

	void Awake()
	{
		transformController = GetComponent<TransformController>();
		playerInput.onScreenControllClicked += TransformClicked;
		playerInput.onScreenControllPressed += KeyPressed;
		playerInput.onScreenControllReleased += KeyReleased;
		TransformController.onCarAnimationReverseComplete += FormChanged;
	}

	void OnDestroy()
	{
		TransformController.onCarAnimationReverseComplete -= FormChanged;
	}

	// The number key of the form now shown (1 = Truck ... 4 = Helicopter) does nothing.
	private void FormChanged(int currentTransform, int oldTransform)
	{
		PlayerInputView.currentTransformKey = currentTransform + 1;
	}

	public IPlayerInput GetPlayerInput()
	{
		return playerInput;
	}

	public TransformController GetTransformController()
	{
		return transformController;
	}

	private void TransformClicked(Keys key)
	{
		if (!enabled)
			return;
		if (key == Keys.transformTruck)
			transformController.StartTransform((int)CarTransforms.Truck);
		if (key == Keys.transformGun)
			transformController.StartTransform((int)CarTransforms.Gun);
		if (key == Keys.transformDrill)
			transformController.StartTransform((int)CarTransforms.Drill);
		if (key == Keys.Helicopter)
			transformController.StartTransform((int)CarTransforms.Helicopter);
	}

	private void KeyPressed(Keys key)
	{
		if (!heldKeys.Contains(key))
			heldKeys.Add(key);
	}

	private void KeyReleased(Keys key)
	{
		heldKeys.Remove(key);
	}

	void Update()
	{
		Vector3 move = Vector3.zero;
		if (heldKeys.Contains(Keys.up))
			move.x += speed;
		if (heldKeys.Contains(Keys.down))
			move.x -= speed;

		if (transformController.currentTransform == (int)CarTransforms.Helicopter)
		{
			// The chopper climbs on fire (its screen button shows the chopper icon)
			if (heldKeys.Contains(Keys.fire) || heldKeys.Contains(Keys.right))
				move.y += climbSpeed;
			if (heldKeys.Contains(Keys.left))
				move.y -= climbSpeed;
		}
		else
		{
			// Back and front lean the car
			float tilt = 0;
			if (heldKeys.Contains(Keys.left))
				tilt += tiltSpeed;
			if (heldKeys.Contains(Keys.right))
				tilt -= tiltSpeed;
			if (tilt != 0)
				transform.localEulerAngles += new Vector3(0, 0, tilt * Time.deltaTime);
		}
		transform.position += move * Time.deltaTime;
	}

	void OnTriggerEnter(Collider other)
	{
		if (!enabled || colected.Contains(other.gameObject))
			return;

		if (Enum.IsDefined(typeof(Colectables), other.tag))
		{
			colected.Add(other.gameObject);
			other.gameObject.SetActive(false);
			Destroy(other.gameObject);
			if (onObjectColected != null)
				onObjectColected((Colectables)Enum.Parse(typeof(Colectables), other.tag));
		}
		else if (other.tag == finishTag)
		{
			Singleton<LevelController>.Instance.LevelCompleted();
		}
		else if (other.tag == damageTag)
		{
			LevelController.carLife = Mathf.Max(0, LevelController.carLife - damage);
			if (onLifeChanged != null)
				onLifeChanged(LevelController.carLife, false);
			if (LevelController.carLife <= 0)
				Singleton<LevelController>.Instance.GameOver();
		}
		else if (other.tag.StartsWith(nextTransformTag) && Enum.IsDefined(typeof(TransformMode), other.tag.Substring(nextTransformTag.Length)))
		{
			if (onNextTransform != null)
				onNextTransform((TransformMode)Enum.Parse(typeof(TransformMode), other.tag.Substring(nextTransformTag.Length)));
		}
	}

	/// <summary>
	/// The level's coins (tag "Coin"): the first time all are recorded as the level's coins;
	/// after that only those left at the last finish stay in the level.
	/// </summary>
	public void InitializePositionForColectables()
	{
		GameStatus gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
		CurrentLevelProperties level = gameStatus.GetCurretnLevelProperties();
		coins.Clear();
		coins.AddRange(GameObject.FindGameObjectsWithTag(Colectables.Coin.ToString()));

		if (gameStatus.GetLevel(level.currentPack, level.currentWorld, level.currentLevel).totalCoins == 0)
		{
			gameStatus.SetTotalCoins(level, coins.Count);
			SaveRemainingCoins();
			return;
		}

		List<Vector3> remaining = gameStatus.GetCoinsPosition(level);
		for (int i = coins.Count - 1; i >= 0; i--)
		{
			bool remains = false;
			foreach (Vector3 position in remaining)
			{
				if (Vector3.Distance(position, coins[i].transform.position) < 0.01f)
					remains = true;
			}
			if (!remains)
			{
				Destroy(coins[i]);
				coins.RemoveAt(i);
			}
		}
	}

	// Stores the coins not collected in this run as the level's remaining coins (and saves).
	public void SaveRemainingCoins()
	{
		List<float> pozX = new List<float>();
		List<float> pozY = new List<float>();
		List<float> pozZ = new List<float>();
		foreach (GameObject coin in coins)
		{
			if (!colected.Contains(coin))
			{
				pozX.Add(coin.transform.position.x);
				pozY.Add(coin.transform.position.y);
				pozZ.Add(coin.transform.position.z);
			}
		}
		Singleton<GameManager>.Instance.GetGameStatus().SetRemainingCoinsPosition(Singleton<GameManager>.Instance.GetGameStatus().GetCurretnLevelProperties(), pozX, pozY, pozZ);
	}
}
