// Player controls, from the keyboard or the on-screen buttons.
public enum Keys
{
	up,
	down,
	left,
	right,
	fire,
	transformTruck,
	transformGun,
	transformDrill,
	Helicopter
}
