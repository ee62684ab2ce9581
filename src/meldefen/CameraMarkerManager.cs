using UnityEngine;

namespace meldefen
{
	/// <summary>
	/// Finds the scene's cameras by their marker: a camera is marked by its tag.
	/// </summary>
	public static class CameraMarkerManager
	{
		static string Tag(eCameraMarkers marker)
		{
			switch (marker)
			{
				case eCameraMarkers.MAIN: return "MainCamera";
				default: return marker.ToString();
			}
		}

		public static Camera GetCamera(eCameraMarkers marker)
		{
			var tag = Tag(marker);
			foreach (var cam in Object.FindObjectsOfType<Camera>())
			{
				if (cam.isActiveAndEnabled && cam.CompareTag(tag)) return cam;
			}
			return null;
		}
	}
}
