/*
 * An enum with one member, MAIN, whose value is zero.
 */
namespace meldefen
{
	public enum eCameraMarkers
	{
		MAIN,
	}
}
