using UnityEngine;

/// <summary>
/// General helpers for positions, rotations and instantiation.
/// </summary>
public static class WPUtils
{
	/// <summary>
	/// Distance from the camera that is rendering (or the main camera) to the point; 0 with no camera.
	/// </summary>
	public static float GetDistanceToCurrentCamera(Vector3 pos)
	{
		Camera cam = Camera.current != null ? Camera.current : Camera.main;
		if (cam == null) return 0f;
		return Vector3.Distance(cam.transform.position, pos);
	}

	/// <summary>
	/// A rotation looking along dir with the height difference ignored, so it only turns around the up axis.
	/// </summary>
	public static Quaternion HorizontalLookAt(Vector3 dir)
	{
		return LookRotation(new Vector3(dir.x, 0f, dir.z));
	}

	/// <summary>
	/// Quaternion.LookRotation that gives identity for a zero direction.
	/// </summary>
	public static Quaternion LookRotation(Vector3 dir)
	{
		if (dir.sqrMagnitude < 1e-8f) return Quaternion.identity;
		return Quaternion.LookRotation(dir);
	}

	public static GameObject Instantiate(GameObject original)
	{
		GameObject go = Object.Instantiate(original);
		go.name = original.name;
		return go;
	}

	public static GameObject Instantiate(GameObject original, Transform parent, bool worldPositionStays)
	{
		GameObject go = Object.Instantiate(original, parent, worldPositionStays);
		go.name = original.name;
		return go;
	}

	/// <summary>
	/// Rotates the point around the pivot's vertical axis by angle degrees.
	/// </summary>
	public static Vector3 RotatePointAroundPivot(Vector3 point, Vector3 pivot, float angle)
	{
		return Quaternion.Euler(0f, angle, 0f) * (point - pivot) + pivot;
	}
}
