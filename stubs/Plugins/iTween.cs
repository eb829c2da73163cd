// Stands in for the iTween tweening plug-in: only what TweenManager uses (RotateBy with linear
// easing, a delay and the onstart/oncomplete messages). Amounts are in whole turns.
using UnityEngine;
using System.Collections;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear
	}

	private Vector3 amount;
	private float time;
	private float delay;
	private float elapsed;
	private Vector3 startAngles;
	private bool started;
	private string onStart;
	private GameObject onStartTarget;
	private string onComplete;
	private GameObject onCompleteTarget;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hashtable = new Hashtable ();
		// An odd last argument is silently dropped here, while iTween logs an error and returns
		// null when the count is odd.
		for (int i = 0; i + 1 < args.Length; i += 2)
			hashtable [args [i]] = args [i + 1];
		return hashtable;
	}

	public static void RotateBy (GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween> ();
		tween.amount = new Vector3 (Float (args, "x"), Float (args, "y"), Float (args, "z")) * 360f;
		tween.time = Float (args, "time");
		tween.delay = Float (args, "delay");
		tween.onStart = args ["onstart"] as string;
		tween.onStartTarget = (args ["onstarttarget"] as GameObject) ?? target;
		tween.onComplete = args ["oncomplete"] as string;
		tween.onCompleteTarget = (args ["oncompletetarget"] as GameObject) ?? target;
	}

	private static float Float (Hashtable args, string key)
	{
		return args.ContainsKey (key) ? System.Convert.ToSingle (args [key]) : 0f;
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;
		if (!started) {
			started = true;
			startAngles = transform.localEulerAngles;
			Send (onStartTarget, onStart);
		}
		// Progress is linear whatever "easetype" is passed, unlike iTween, which shapes it by the
		// given easing curve.
		float progress = time > 0f ? Mathf.Clamp01 ((elapsed - delay) / time) : 1f;
		transform.localEulerAngles = startAngles + amount * progress;
		if (progress >= 1f) {
			Destroy (this);
			Send (onCompleteTarget, onComplete);
		}
	}

	private static void Send (GameObject target, string message)
	{
		if (target != null && !string.IsNullOrEmpty (message))
			target.SendMessage (message);
	}
}
