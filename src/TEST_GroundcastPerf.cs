/*
 * Load test for height lookups: each scene update samples the map height at count random points
 * around this object, and height keeps only the last result.
 */
using UnityEngine;

using meldefen;
using meldefen.Math3d;

public class TEST_GroundcastPerf : SceneBehaviour
{
	public float count = 2000;

	public float height;

	protected override void SceneUpdate()
	{
		base.SceneUpdate();

		UpdateHeight();
	}

	void UpdateHeight()
	{
		// The loop compares an int counter with the float count, so a fractional count rounds up,
		// for example 2.5 runs 3 times.
		for (int i = 0; i < count; i++)
		{
			var rndV3 = Vector3Extensions.RandomizeCircular(transform.position, 100);
			height = MapHeightQueries.GetHeightAt(rndV3);
		}
	}
}
