using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Turns the mouse (button 0) and touches into button and screen events. Views may raise the
/// same events through the Trigger methods; each event reaches its listeners at most once per
/// frame for the same object or position, so a click is one down and one up whoever reports it.
/// </summary>
public class InputManager : MonoBehaviour, IInput
{
	public event Action<GameObject> onButtonDown;
	public event Action<GameObject> onButtonUp;
	public event Action<GameObject> onButtonPressed;
	public event Action<Vector2> onScreenTouch;
	public event Action<Vector2> onScreenTouchEnded;

	private Camera inputCamera;
	private int raisedFrame = -1;
	private HashSet<object> raised = new HashSet<object> ();

	public void SetCamera (Camera _inputCamera)
	{
		inputCamera = _inputCamera;
	}

	void Update ()
	{
		if (Input.touchCount > 0) {
			for (int i = 0; i < Input.touchCount; i++) {
				Touch touch = Input.GetTouch (i);
				bool ended = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;
				ReadPointer (touch.position, touch.phase == TouchPhase.Began, !ended, ended);
			}
		} else if (Input.GetMouseButton (0) || Input.GetMouseButtonUp (0)) {
			ReadPointer (Input.mousePosition, Input.GetMouseButtonDown (0), Input.GetMouseButton (0), Input.GetMouseButtonUp (0));
		}
	}

	private void ReadPointer (Vector2 position, bool down, bool held, bool up)
	{
		// The camera set by the scene, else the GUI camera of the current scene.
		Camera rayCamera = inputCamera != null ? inputCamera : CameraManagerGlobal.guiCamera;
		RaycastHit hit;
		GameObject button = null;
		if (rayCamera != null && Physics.Raycast (rayCamera.ScreenPointToRay (position), out hit, float.PositiveInfinity, ~0))
			button = hit.collider.gameObject;
		// A press reaches the buttons before the screen, so what it starts (a slide) sees its touch.
		if (button != null && down)
			TriggerButtonDownEvent (button);
		if (button != null && held)
			TriggerButtonPressedEvent (button);
		if (held)
			TriggerScreenTouchEvent (position);
		if (up)
			TriggerScreenTouchEndedEvent (position);
		if (button != null && up)
			TriggerButtonUpEvent (button);
	}

	private bool FirstThisFrame (string eventName, object item)
	{
		if (raisedFrame != Time.frameCount) {
			raisedFrame = Time.frameCount;
			raised.Clear ();
		}
		return raised.Add (new KeyValuePair<string, object> (eventName, item));
	}

	public void TriggerButtonDownEvent (GameObject button)
	{
		if (onButtonDown != null && FirstThisFrame ("down", button))
			onButtonDown (button);
	}

	public void TriggerButtonUpEvent (GameObject button)
	{
		if (onButtonUp != null && FirstThisFrame ("up", button))
			onButtonUp (button);
	}

	public void TriggerButtonPressedEvent (GameObject button)
	{
		if (onButtonPressed != null && FirstThisFrame ("pressed", button))
			onButtonPressed (button);
	}

	// Nothing listens to hovers or moves; SelectLevelView still reports them.
	public void TriggerButtonHoverEvent (GameObject button)
	{
	}

	public void TriggerScreenTouchEvent (Vector2 position)
	{
		if (onScreenTouch != null && FirstThisFrame ("touch", position))
			onScreenTouch (position);
	}

	public void TriggerScreenTouchEndedEvent (Vector2 position)
	{
		if (onScreenTouchEnded != null && FirstThisFrame ("touchEnded", position))
			onScreenTouchEnded (position);
	}

	public void TriggerScreenMovedEvent (Vector2 position, GameObject button)
	{
	}
}
