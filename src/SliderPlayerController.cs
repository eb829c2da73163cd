using UnityEngine;

/// <summary>
/// The acceleration slider of the in-game interface. PlayerInputView keeps a field of this type
/// but calls nothing on it.
/// </summary>
public class SliderPlayerController : MonoBehaviour
{
}
