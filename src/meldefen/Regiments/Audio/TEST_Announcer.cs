using UnityEngine;

namespace meldefen.Regiments.Audio
{
    public class TEST_Announcer : MonoBehaviour
    {
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.U))
            {
                AnnouncerReportsManager.active.AddVoiceReport(eVoiceReportTypes.FIRE_0, eVoiceReportNationality.US_ENG);
            }
            if (Input.GetKeyDown(KeyCode.I))
            {
                AnnouncerReportsManager.active.AddVoiceReport(eVoiceReportTypes.DEATH_0, eVoiceReportNationality.US_ENG);
            }
        }
    }
}
