using UnityEngine;

/// <summary>
/// Holds the in-game interface's objects, set in the inspector; the views read them.
/// </summary>
public class InGameInterfaceController : MonoBehaviour
{
	public GameObject damageIndicator;		// shown for a moment when the car is hit

	// Transform buttons (Gun, Drill, Helicopter at start), their icons and light icons
	public GameObject[] buttons;
	public GameObject[] buttonIcons;
	public Sprite[] buttonSprites;			// named after the forms: Truck, Gun, Drill, Helicopter
	public GameObject[] lightIcons;
	public Sprite[] lightSprites;			// index for index with buttonSprites

	// Fire button: its icon is the fire icon for the gun, the chopper icon for the helicopter
	public SpriteRenderer fireButtonIcon;
	public Sprite chopperIcon;
	public Sprite fireIcon;

	public GameObject leftArrow;
	public GameObject rightArrow;
}
