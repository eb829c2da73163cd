using System;

/// <summary>
/// The car's controls: PlayerInputView triggers them from the screen buttons and the keyboard,
/// the car listens to the events.
/// </summary>
public interface IPlayerInput
{
	// A transform button was clicked.
	event Action<Keys> onScreenControllClicked;
	// A drive key is held (sent every frame while held).
	event Action<Keys> onScreenControllPressed;
	// A drive key was released.
	event Action<Keys> onScreenControllReleased;

	void TriggerScreenControllClickedEvent(Keys key);

	void TriggerScreenControllPressedEvent(Keys key);

	void TriggerScreenControllReleasedEvent(Keys key);
}
