// The vehicle forms, matched against the transform buttons' names.
public enum TransformMode
{
	Truck,
	Gun,
	Drill,
	Helicopter
}
