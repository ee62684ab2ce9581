using UnityEngine;

using meldefen;
using meldefen.Regiments.Units;
using Regiments.Units;

/// <summary>
/// Tests the ground heightmap sampling with a tracker to visualize the hit point.
/// </summary>
public class TEST_GroundCast : MonoBehaviour
{
	public Transform tracker;

	public bool useHitPos = true;

	void OnDrawGizmos()
	{
		if (tracker == null)
		{
			return;
		}

		// The XZ projection is used as the cast origin, and the tracker falls back to it on a
		// miss.
		var aboveMapCastPoint = transform.position._XZ();
		var mapHeight = MapHeightQueries.GetHeightAt(aboveMapCastPoint);

		// Seeds the ground cast at the sampled map height, not at this object's own height.
		var drawPos = new Vector3(aboveMapCastPoint.x,
			mapHeight,
			aboveMapCastPoint.z);

		RaycastHit hitInfo;
		var hitHeightmap = UnitRaycasts.GroundUnitCast(drawPos, out hitInfo);
		if (hitHeightmap)
		{
			Visualizer
				.primitives().Point(hitInfo.point, Color.green, 2f);
			Visualizer
				.primitives().Point(aboveMapCastPoint, Color.green / 2f, 3f);
			Visualizer
				.primitives().Line(aboveMapCastPoint, hitInfo.point, Color.green / 2f);

			// move tracker to hit point
			tracker.position = useHitPos ?
				hitInfo.point :
				drawPos;
			return;
		}

		// missed heightmap
		Visualizer
			.primitives().Point(aboveMapCastPoint, Color.red / 2f, 3f);
		tracker.position = aboveMapCastPoint;
	}
}
