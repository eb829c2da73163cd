// Animator trigger names.
public enum AnimTriggers
{
	/// <summary>
	/// IMenuController.StartAnimation takes these; each name is an animator trigger.
	/// </summary>
	Play,
	ReverseAnimationShop,
	StartIntro,
	StartIntroReverse,
	StartReverseCylinder2,
	StartSelectedLevel,
	Reverse
}
