using System.Collections.Generic;

/// <summary>
/// Saved state of one world of a pack.
/// </summary>
public class World
{
	public bool locked = true;
	public bool done;
	public List<Level> levels = new List<Level> ();
}
