using UnityEngine;
using System;

/// <summary>
/// Plays the intro video. There is no video player on this host, so the video ends at once
/// (on the next frame).
/// </summary>
public class VideoManager : MonoBehaviour, IVideo
{
	public event Action onVideoComplete;

	public void ShowVideo ()
	{
		Invoke ("VideoComplete", 0f);
	}

	private void VideoComplete ()
	{
		if (onVideoComplete != null)
			onVideoComplete ();
	}

	public void DestroyVideo ()
	{
		Destroy (this);
	}
}
