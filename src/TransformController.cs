using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Plays the car's transform animation in two parts: the old form folds back ("Reverse" state),
/// then the new form unfolds (the state named after its CarTransforms value). Each part ends
/// with its event. Used by the level's car and by the menu car.
/// </summary>
public class TransformController : MonoBehaviour
{
	// The new form is out (new transform)
	public static event Action<int> onCarAnimationComplete;
	// The old form has folded back (new transform, old transform)
	public static event Action<int, int> onCarAnimationReverseComplete;

	public int currentTransform;		// CarTransforms value of the form shown
	public float animationTime = 0.5f;	// length of each part when the car has no Animator

	private Animator carAnimator;
	private bool isTransforming;

	void Awake()
	{
		carAnimator = GetComponent<Animator>();
	}

	// Ignored while a transform is playing.
	public void StartTransform(int newTransform)
	{
		if (isTransforming)
			return;
		isTransforming = true;
		StartCoroutine(PlayTransform(newTransform));
	}

	private IEnumerator PlayTransform(int newTransform)
	{
		int oldTransform = currentTransform;

		string state = AnimTriggers.Reverse.ToString();
		float started = PlayState(state);
		yield return null;
		while (IsPlaying(state, started))
			yield return null;

		currentTransform = newTransform;
		if (onCarAnimationReverseComplete != null)
			onCarAnimationReverseComplete(newTransform, oldTransform);

		state = ((CarTransforms)newTransform).ToString();
		started = PlayState(state);
		yield return null;
		while (IsPlaying(state, started))
			yield return null;

		isTransforming = false;
		if (onCarAnimationComplete != null)
			onCarAnimationComplete(newTransform);
	}

	private float PlayState(string state)
	{
		if (carAnimator != null)
			carAnimator.Play(state);
		return Time.time;
	}

	// Scaled time: a paused game (time scale 0) holds the animation.
	private bool IsPlaying(string state, float started)
	{
		if (carAnimator == null)
			return Time.time - started < animationTime;
		AnimatorStateInfo info = carAnimator.GetCurrentAnimatorStateInfo(0);
		return info.IsName(state) && info.normalizedTime < 1;
	}
}
