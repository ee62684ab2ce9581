using UnityEngine;

namespace meldefen
{
	/// <summary>
	/// Finds the scene's cameras by their marker: a camera is marked by its tag.
	/// </summary>
	public static class CameraMarkerManager
	{
		public static Camera GetCamera(eCameraMarkers marker)
		{
			var tag = marker == eCameraMarkers.MAIN ? "MainCamera" : marker.ToString();
			foreach (var cam in Object.FindObjectsOfType<Camera>())
			{
				if (cam.isActiveAndEnabled && cam.CompareTag(tag)) return cam;
			}
			return null;
		}
	}
}
