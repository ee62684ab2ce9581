using UnityEngine;

/// <summary>
/// Small Vector3 helpers used all over the game code.
/// </summary>
public static class Vector3Extensions
{
	public static Vector3 CopySetX(this Vector3 v, float x)
	{
		return new Vector3(x, v.y, v.z);
	}

	public static Vector3 CopySetY(this Vector3 v, float y)
	{
		return new Vector3(v.x, y, v.z);
	}

	public static float DistTo(this Vector3 v, Vector3 other)
	{
		return Vector3.Distance(v, other);
	}

	/// <summary>
	/// Distance on the ground plane, heights ignored.
	/// </summary>
	public static float XZDistTo(this Vector3 v, Vector3 other)
	{
		return Vector3.Distance(v._XZ(), other._XZ());
	}

	/// <summary>
	/// Component-wise division.
	/// </summary>
	public static Vector3 DivBy(this Vector3 v, Vector3 divisor)
	{
		return new Vector3(v.x / divisor.x, v.y / divisor.y, v.z / divisor.z);
	}

	/// <summary>
	/// The point flattened onto the ground plane (y = 0).
	/// </summary>
	public static Vector3 _XZ(this Vector3 v)
	{
		return new Vector3(v.x, 0f, v.z);
	}

	/// <summary>
	/// The point put down on the map's ground.
	/// </summary>
	public static Vector3 GetAlignedPosition(this Vector3 v)
	{
		return meldefen.MapHeightQueries.GetGroundPosition(v);
	}

	/// <summary>
	/// A random point on the ground plane around v, at most radius away.
	/// </summary>
	public static Vector3 RandomizeCircular(this Vector3 v, float radius)
	{
		return v.RandomizeCircular(0f, radius);
	}

	/// <summary>
	/// A random point on the ground plane around v, between minRadius and maxRadius away.
	/// </summary>
	public static Vector3 RandomizeCircular(this Vector3 v, float minRadius, float maxRadius)
	{
		float angle = Random.Range(0f, Mathf.PI * 2f);
		float dist = Random.Range(minRadius, maxRadius);
		return v + new Vector3(Mathf.Cos(angle) * dist, 0f, Mathf.Sin(angle) * dist);
	}
}
