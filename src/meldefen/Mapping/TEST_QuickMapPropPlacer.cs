/*
 * At scene setup, spawns one copy of a prefab at this object's aligned position if that position
 * lies on the map. It also marks the object's position with a green gizmo point.
 */
using meldefen.Mapping;
using UnityEngine;

namespace meldefen.Mapping
{
	public class TEST_QuickMapPropPlacer : SceneBehaviour
	{
		public GameObject prefab;

		protected override void OnSceneSetUp()
		{
			base.OnSceneSetUp();

			// An off-map position spawns nothing.
			if (!MapInfo.IsPointOnMap(transform.position))
			{
				return;
			}

			Vector3 pos = transform.position.GetAlignedPosition();
			Object.Instantiate(prefab, pos, Quaternion.identity);
		}

		private void OnDrawGizmos()
		{
			Visualizer.primitives(eVisType.Gizmo).Point(transform.position._XZ(), Color.green, 5f);
		}
	}
}
