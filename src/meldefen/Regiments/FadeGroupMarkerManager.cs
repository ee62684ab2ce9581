using UnityEngine;

namespace meldefen.Regiments
{
	/// <summary>
	/// Finds the UI's fade groups by their marker.
	/// </summary>
	public static class FadeGroupMarkerManager
	{
		/// <summary>
		/// The scene's fade group carrying the marker, or null when there is none.
		/// </summary>
		public static FadeGroup GetFadeGroup(eCanvasMarkers marker)
		{
			foreach (var group in Object.FindObjectsOfType<FadeGroup>())
			{
				if (group.marker == marker) return group;
			}
			Debug.LogWarning("No fade group marked " + marker);
			return null;
		}
	}
}
