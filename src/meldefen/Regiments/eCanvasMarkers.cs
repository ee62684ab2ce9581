/*
 * NONE, first, is the default value zero; MENU is one.
 */
namespace meldefen.Regiments
{
	public enum eCanvasMarkers
	{
		NONE,
		MENU,
	}
}
