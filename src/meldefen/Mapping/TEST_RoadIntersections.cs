/*
 * Holds inspector references for two open map paths, each with its own road parameters, plus two
 * mesh filters. It defines no behaviour.
 */
using UnityEngine;
using UnityEngine.Rendering;
using meldefen;
using meldefen.Mapping.Markup.MapPaths;
using meldefen.Mapping;
using meldefen.Mapping.PropAreaConstruction;

namespace meldefen.Mapping
{
	public class TEST_RoadIntersections : MonoBehaviour
	{
		public MapOpenPath pathA;
		public MapOpenPath pathB;
		public RoadParameters roadParamsA;
		public RoadParameters roadParamsB;
		public MeshFilter mf;
		public MeshFilter roadmf;
	}
}
