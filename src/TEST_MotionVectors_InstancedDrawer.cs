/*
 * Holds an instanced transform, its DrawData and a DrawBatch, with no behaviour.
 */
using UnityEngine;

using meldefen;
using meldefen.Regiments.InstancedDrawers;

public class TEST_MotionVectors_InstancedDrawer : SceneBehaviour
{
	public Transform trInstanced;

	public DrawData drawData;

	DrawBatch drawBatch;
}
