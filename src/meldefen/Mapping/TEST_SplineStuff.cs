/*
 * Holds inspector settings for an open map path, road parameters and a mesh filter. It also has a
 * slice count kept between 1 and 20 by its Range attribute, an angle difference and two gizmo
 * toggles, but no behaviour.
 */
using UnityEngine;
using UnityEngine.Rendering;
using meldefen;
using meldefen.Mapping.Markup.MapPaths;
using meldefen.Mapping;
using meldefen.Mapping.PropAreaConstruction;

namespace meldefen.Mapping
{
	public class TEST_SplineStuff : MonoBehaviour
	{
		public MapOpenPath path;
		public RoadParameters roadParams;
		public MeshFilter mf;
		[Range(1, 20)]
		public int catMullSlices = 10;
		public float maxAngleDiff = 2f;
		public bool gizmoOrtos = true;
		public bool gizmoOutline = true;
	}
}
