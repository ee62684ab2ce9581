/*
 * Declares fields for an instanced transform, draw data, a draw batch, a command buffer and a
 * camera; it has no methods.
 */
using UnityEngine;
using UnityEngine.Rendering;

using meldefen;
using meldefen.Regiments.InstancedDrawers;

public class TEST_MotionVectors_CustomDrawer : SceneBehaviour
{
	public Transform trInstanced;

	public DrawData drawData;

	DrawBatch drawBatch;

	CommandBuffer motionVectorsPass;

	Camera camera;
}
