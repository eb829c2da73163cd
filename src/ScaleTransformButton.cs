using UnityEngine;

/// <summary>
/// Pulses a transform button while enabled, to show the form the level asks for next.
/// SetDefaultScale stops it.
/// </summary>
public class ScaleTransformButton : MonoBehaviour
{
	public float pulseAmount = 0.15f;	// grows up to 15% bigger
	public float pulseSpeed = 6f;

	private Vector3 defaultScale;
	private float pulseTime;

	void Awake()
	{
		defaultScale = transform.localScale;
		// Starts still; PlayerInputView enables it for the suggested form.
		enabled = false;
	}

	void Update()
	{
		pulseTime += Time.deltaTime;
		transform.localScale = defaultScale * (1 + pulseAmount * Mathf.Abs(Mathf.Sin(pulseTime * pulseSpeed)));
	}

	public void SetDefaultScale()
	{
		enabled = false;
		pulseTime = 0;
		transform.localScale = defaultScale;
	}
}
