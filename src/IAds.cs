/*
 * Interstitial ads by unit id: load, show, and a closed event.
 */
using System;

public interface IAds
{
	event Action onFullScreenAdClosed;

	void ShowFullScreenAd (string id, float time);

	void LoadInterstitialAd (string id);
}
