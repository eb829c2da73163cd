// Stands in for the AdMob plug-in (AdmobAd) and the game's ad agent on it (AdvertisementManager,
// on the scene object "AdmobAdAgent"). No ad network here: a full-screen ad shows nothing and
// closes after its time.
using UnityEngine;
using System;

public class AdmobAd
{
	private static AdmobAd instance;
	public bool adsDisabled;

	public static AdmobAd Instance ()
	{
		if (instance == null)
			instance = new AdmobAd ();
		return instance;
	}

	public void DisableAd ()
	{
		adsDisabled = true;
	}
}

public class AdvertisementManager : MonoBehaviour, IAds
{
	public event Action onFullScreenAdClosed;
	// The interstitial loaded for the next show.
	public string loadedInterstitial;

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

	public void LoadInterstitialAd (string id)
	{
		loadedInterstitial = id;
	}
}
