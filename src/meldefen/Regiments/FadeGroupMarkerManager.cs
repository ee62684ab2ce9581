using UnityEngine;

namespace meldefen.Regiments
{
	/// <summary>
	/// Finds the UI's fade groups by their marker.
	/// </summary>
	public static class FadeGroupMarkerManager
	{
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
