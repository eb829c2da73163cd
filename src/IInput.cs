/*
 * Pointer input as events: InputManager raises them from mouse and touch raycasts, and views may
 * raise them too through the Trigger methods; per frame each fires once per object or position.
 */
using UnityEngine;
using System;

public interface IInput
{
	event Action<GameObject> onButtonDown;
	event Action<GameObject> onButtonUp;
	event Action<GameObject> onButtonPressed;
	event Action<Vector2> onScreenTouch;
	event Action<Vector2> onScreenTouchEnded;

	void SetCamera (Camera inputCamera);

	void TriggerButtonDownEvent (GameObject button);

	void TriggerButtonUpEvent (GameObject button);

	void TriggerButtonPressedEvent (GameObject button);

	void TriggerButtonHoverEvent (GameObject button);

	void TriggerScreenTouchEvent (Vector2 position);

	void TriggerScreenTouchEndedEvent (Vector2 position);

	void TriggerScreenMovedEvent (Vector2 position, GameObject button);
}
