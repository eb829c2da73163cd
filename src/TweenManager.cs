using UnityEngine;

/// <summary>
/// Starts tweens through iTween. Rotation amounts are in whole turns (0.5 = half a turn).
/// </summary>
public class TweenManager : ITweenAnimation
{
	public void MakeTween (MoveTween tweenType, GameObject objectToAnimate, float x, float y, float z, float time,
		iTween.EaseType easeType, bool isLocal, string onComplete, GameObject onCompleteTarget, float delay, string onStart)
	{
		switch (tweenType) {
		case MoveTween.RotateBy:
			iTween.RotateBy (objectToAnimate, iTween.Hash ("x", x, "y", y, "z", z, "time", time, "easetype", easeType,
				"oncomplete", onComplete, "oncompletetarget", onCompleteTarget, "delay", delay,
				"onstart", onStart, "onstarttarget", onCompleteTarget));
			break;
		default:
			Debug.LogError (tweenType + " tweens are not supported");
			break;
		}
	}
}
