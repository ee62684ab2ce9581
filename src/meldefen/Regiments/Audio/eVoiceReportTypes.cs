/*
 * The clip-name suffix of an announcer report, after the nationality.
 */
namespace meldefen.Regiments.Audio
{
	public enum eVoiceReportTypes
	{
		FIRE_0,
		DEATH_0,
	}
}
