using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class InGameScratch
{
	ITestOutputHelper log;
	public InGameScratch (ITestOutputHelper log) { this.log = log; }
	[Fact]
	public void Scratch ()
	{
		Play.Start ();
		Play.Run ("frames 10");
		try { new SaveManager ().Save (Play.Status.savedProperties); log.WriteLine ("ok " + Host.prefsPath); } catch (System.Exception e) { log.WriteLine (e.ToString ()); }
	}
}
