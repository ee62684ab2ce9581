/*
 * Holds edit-mode inspector settings: a mesh filter, an open map path, road parameters, a width of
 * 10 by default and a hill-point flag. It defines no behaviour.
 */
using UnityEngine;
using UnityEngine.Rendering;
using meldefen;
using meldefen.Mapping.Markup.MapPaths;
using meldefen.Mapping;
using meldefen.Mapping.PropAreaConstruction;

namespace meldefen.Mapping
{
	[ExecuteInEditMode]
	public class TEST_HillRoad : MonoBehaviour
	{
		public MeshFilter mf;
		public MapOpenPath path;
		public RoadParameters roadParams;
		public float width = 10f;
		public bool addHillPoints = true;
	}
}
