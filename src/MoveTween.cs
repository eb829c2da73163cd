// Tween kinds ITweenAnimation.MakeTween can make.
public enum MoveTween
{
	RotateBy
}
