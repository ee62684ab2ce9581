/*
 * Declares an empty component with no fields or methods.
 */
using UnityEngine;
using Unity.Collections;
using Unity.Mathematics;
using meldefen.Mapping.Markup.MapPaths;

namespace meldefen.Mapping
{
	public class TEST_TerraceHill : MonoBehaviour
	{

	}
}
