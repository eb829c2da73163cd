/*
 * Starts an iTween animation on an object, with easing, delay and callbacks named by method.
 */
using UnityEngine;

public interface ITweenAnimation
{
	void MakeTween (MoveTween tweenType, GameObject objectToAnimate, float x, float y, float z, float time,
		iTween.EaseType easeType, bool isLocal, string onComplete, GameObject onCompleteTarget, float delay, string onStart);
}
