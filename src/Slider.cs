using UnityEngine;
using System;

/// <summary>
/// A volume slider dragged by the pointer. A press on the slider's collider grabs it; there and
/// while held, the pointer's x along the bar ("Settings_SliderBar", which grows to the right from its
/// position) gives a value from 0 to 1, reported by onSlideWasMoved.
/// </summary>
public class Slider : MonoBehaviour
{
	public event Action<float> onSlideWasMoved;
	// World width of the bar at full volume.
	public float length = 1f;

	private IInput inputManager;
	private Transform bar;
	private bool grabbed;
	private float value;

	void Start()
	{
		bar = transform.FindChild("Settings_SliderBar");
		inputManager = Singleton<GameManager>.Instance.GetInputManager();
		inputManager.onButtonDown += Grab;
		inputManager.onScreenTouch += Slide;
		inputManager.onScreenTouchEnded += Release;
	}

	void OnDestroy()
	{
		if (inputManager != null)
		{
			inputManager.onButtonDown -= Grab;
			inputManager.onScreenTouch -= Slide;
			inputManager.onScreenTouchEnded -= Release;
		}
	}

	public void InitializareSlider(float _value)
	{
		value = _value;
	}

	private void Grab(GameObject button)
	{
		if (button == gameObject)
		{
			grabbed = true;
			Slide(Input.mousePosition);
		}
	}

	private void Slide(Vector2 position)
	{
		if (!grabbed)
		{
			return;
		}
		Vector3 pointer = GeneralFunctions.ScreenToWorld(position, CameraManagerGlobal.guiCamera);
		float newValue = Mathf.Clamp01((pointer.x - bar.position.x) / length);
		if (newValue != value)
		{
			value = newValue;
			if (onSlideWasMoved != null)
			{
				onSlideWasMoved(value);
			}
		}
	}

	private void Release(Vector2 position)
	{
		grabbed = false;
	}
}
