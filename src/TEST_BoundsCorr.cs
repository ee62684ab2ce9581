/*
 * In the gizmo pass, draws the combined mesh bounds of targetGO's hierarchy in grey, and a green
 * point at the target's position raised by the bounds' lowest y.
 */
using UnityEngine;

using meldefen;
using meldefen.Math3d;

public class TEST_BoundsCorr : MonoBehaviour
{
	public GameObject targetGO;

	void OnDrawGizmos()
	{
		if (targetGO == null)
		{
			return;
		}

		var bounds = Queries.GetBoundsForMeshHierarchy(targetGO);
		Visualizer
			.basics().Bounds(bounds, Color.grey);

		var corrPoint = targetGO.transform.position + Vector3.up * bounds.min.y;
		Visualizer
			.primitives().Point(corrPoint, Color.green);
	}
}
