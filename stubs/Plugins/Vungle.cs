// Stands in for the Vungle video-ad plug-in (VungleAd, VungleAdAgent). No ad network here: an ad
// is always ready, and playing one reports it as watched to the end, as soon as it is asked for.
using System;

public class VungleAd
{
	private static VungleAd instance;
	// Length reported for the stand-in ad, in seconds.
	private const float adLength = 15f;

	public static VungleAd Instance ()
	{
		if (instance == null)
			instance = new VungleAd ();
		return instance;
	}

	public bool IsAdCached ()
	{
		return true;
	}

	public void PlayIncentivizedAd (string user)
	{
		VungleAdAgent.AdWasPlayed (adLength, adLength, true);
	}
}

public static class VungleAdAgent
{
	public static event Action OnAdEnded;
	public static event Action<float, float, bool> OnAdViewed;

	internal static void AdWasPlayed (float watchedSeconds, float videoDurationSeconds, bool isCompletedView)
	{
		if (OnAdViewed != null)
			OnAdViewed (watchedSeconds, videoDurationSeconds, isCompletedView);
		if (OnAdEnded != null)
			OnAdEnded ();
	}
}
