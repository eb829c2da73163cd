using System;

/// <summary>
/// The car as the in-game interface sees it: what it picks up, and the coins of the level.
/// </summary>
public interface ICar
{
	event Action<Colectables> onObjectColected;

	// Keeps in the level only the coins not yet collected on an earlier finish.
	void InitializePositionForColectables();
}
