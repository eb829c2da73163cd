// Stands in for the AdMob plug-in (AdmobAd) and the game's ad agent on it (AdvertisementManager,
// on the scene object "AdmobAdAgent"). No ad network here: a full-screen ad shows nothing and
// closes after its time.
using UnityEngine;
using System;

public class AdmobAd
{
	private static AdmobAd instance;

	public static AdmobAd Instance ()
	{
		if (instance == null)
			instance = new AdmobAd ();
		return instance;
	}

	// Nothing to switch off: no ad is ever shown here.
	public void DisableAd ()
	{
	}
}

public class AdvertisementManager : MonoBehaviour, IAds
{
	public event Action onFullScreenAdClosed;

	public void ShowFullScreenAd (string id, float time)
	{
		Debug.Log ("Full-screen ad " + id + " for " + time + " s");
		Invoke ("FullScreenAdClosed", time);
	}

	private void FullScreenAdClosed ()
	{
		if (onFullScreenAdClosed != null)
			onFullScreenAdClosed ();
	}

	// Nothing to preload without an ad network.
	public void LoadInterstitialAd (string id)
	{
	}
}
