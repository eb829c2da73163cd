// Names of the in-game transform buttons.
public enum TransformButtons
{
	TruckButton,
	GunButton,
	DrillButton,
	HelicopterButton
}
