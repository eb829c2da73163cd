using UnityEngine;

/// <summary>
/// The menu car: one child per vehicle, named after its CarTransforms value, and a
/// TransformController on the same object. Only the vehicle being shown is active; the swap
/// happens when the old vehicle has folded back (TransformController.onCarAnimationReverseComplete).
/// </summary>
public class MenuCarTransformManager : MonoBehaviour
{
	// The vehicle picked in the menus (CarTransforms value, 0 to 3); kept between scenes.
	public static int currentTransform;

	private TransformController transformController;
	private bool isTransforming;
	// A transform asked for while another plays; it starts when that one ends.
	private int pendingTransform = -1;

	void Awake()
	{
		transformController = GetComponent<TransformController>();
		transformController.currentTransform = currentTransform;
		ShowVehicle(currentTransform);
	}

	void OnEnable()
	{
		TransformController.onCarAnimationReverseComplete += SwapVehicle;
		TransformController.onCarAnimationComplete += TransformDone;
	}

	void OnDisable()
	{
		TransformController.onCarAnimationReverseComplete -= SwapVehicle;
		TransformController.onCarAnimationComplete -= TransformDone;
	}

	/// <summary>
	/// Title screen: the car comes out of nothing into the current vehicle.
	/// </summary>
	public void StartAutotransform()
	{
		StartTransform(currentTransform, true);
	}

	/// <summary>
	/// Folds the shown vehicle back, then brings out the vehicle car; fromNone hides the shown
	/// vehicle first, so the car appears from nothing.
	/// </summary>
	public void StartTransform(int car, bool fromNone)
	{
		if (isTransforming)
		{
			pendingTransform = car;
			return;
		}
		isTransforming = true;
		if (fromNone)
		{
			ShowVehicle(-1);
		}
		transformController.StartTransform(car);
	}

	void SwapVehicle(int newTransform, int oldTransform)
	{
		ShowVehicle(newTransform);
	}

	void TransformDone(int newTransform)
	{
		isTransforming = false;
		if (pendingTransform != -1)
		{
			int car = pendingTransform;
			pendingTransform = -1;
			StartTransform(car, false);
		}
	}

	void ShowVehicle(int car)
	{
		for (int i = 0; i < 4; i++)
		{
			transform.FindChild(((CarTransforms)i).ToString()).gameObject.SetActive(i == car);
		}
	}
}
