using System.Collections.Generic;

/// <summary>
/// Saved state of one pack of worlds.
/// </summary>
public class Pack
{
	public bool locked = true;
	public bool done;
	public List<World> worlds = new List<World> ();
}
