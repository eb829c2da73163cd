// The vehicle forms; the value is the vehicle index.
public enum CarTransforms
{
	Truck,
	Gun,
	Drill,
	Helicopter
}
