/*
 * Each control phase (click, press, release) has its own event, raised only by its matching
 * Trigger method with the same key; nothing is raised while an event has no listener.
 */
using System;

/// <summary>
/// The car's IPlayerInput: passes each triggered control on to the listeners.
/// </summary>
public class PlayerInputController : IPlayerInput
{
	/// <summary>
	/// Subscribers get only the key, not which object or pointer triggered it.
	/// </summary>
	public event Action<Keys> onScreenControllClicked;
	public event Action<Keys> onScreenControllPressed;
	public event Action<Keys> onScreenControllReleased;

	public void TriggerScreenControllClickedEvent(Keys key)
	{
		if (onScreenControllClicked != null)
			onScreenControllClicked(key);
	}

	public void TriggerScreenControllPressedEvent(Keys key)
	{
		if (onScreenControllPressed != null)
			onScreenControllPressed(key);
	}

	public void TriggerScreenControllReleasedEvent(Keys key)
	{
		if (onScreenControllReleased != null)
			onScreenControllReleased(key);
	}
}
