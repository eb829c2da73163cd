// Objects the car can collect in a level.
public enum Colectables
{
	Coin,
	Artefact,
	TimeBonus
}
