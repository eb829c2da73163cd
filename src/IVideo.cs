/*
 * Video playback: show it, hear when it ends, then destroy it.
 */
using System;

public interface IVideo
{
	event Action onVideoComplete;

	void ShowVideo ();

	void DestroyVideo ();
}
