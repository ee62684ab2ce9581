/*
 * Shows the localized string for locID in an inspector text area, refreshed whenever the selected
 * object's gizmos draw.
 */
using meldefen.Localization;
using UnityEngine;

namespace meldefen
{
	public class TEST_LocParser:MonoBehaviour
	{
		public string locID;

		[TextArea]public string output;

		private void OnDrawGizmosSelected()
		{
			output = LocalizationManager.GetString( locID );
		}
	}
}
