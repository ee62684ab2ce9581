/*
 * Holds edit-mode inspector references to a mesh filter, a closed map path and a tessellation
 * step, and defines no behaviour.
 */
using UnityEngine;
using UnityEngine.Rendering;
using meldefen.Mapping.Markup.MapPaths;
using rnd = UnityEngine.Random;
using meldefen.Mapping;

namespace meldefen.Mapping
{
	[ExecuteInEditMode]
	public class TEST_EdgeTess : MonoBehaviour
	{
		public MeshFilter mf;
		public MapClosedPath path;
		public float tessStep = 2f;
	}
}
