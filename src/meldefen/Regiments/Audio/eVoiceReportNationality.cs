/*
 * The clip-name prefix of an announcer voice, before the report type.
 */
namespace meldefen.Regiments.Audio
{
	public enum eVoiceReportNationality
	{
		US_ENG,
	}
}
