/*
 * Test setup for motion vectors. Each scene update moves the listed transforms back and forth
 * along x, runs debugMat over a screen-sized RGHalf render texture, and passes three matrices to
 * the non-instanced renderer through a MaterialPropertyBlock. OnSceneSetUp must run first, since
 * it creates the block and the texture; OnDestroy releases the texture, and J toggles an OnGUI
 * preview of it.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Rendering;

using meldefen;

public class TEST_MotionVectors : SceneBehaviour
{
	public List<Transform> trsToMove;

	public float speed = 10f;

	public float dist = 20f;

	public MeshRenderer mrNonInstanced;

	MaterialPropertyBlock motionMPB;

	RenderTexture debugTex;

	public Material debugMat;

	public bool debugDraw;

	public int debugGUISize = 1024;

	protected override void OnSceneSetUp()
	{
		base.OnSceneSetUp();
		motionMPB = new MaterialPropertyBlock();

		// The renderer keeps a copy of the block, so SceneUpdate sets it again each frame.
		mrNonInstanced.SetPropertyBlock(motionMPB);

		// create RT for debugging
		debugTex = new RenderTexture(Screen.width, Screen.height, 24, RenderTextureFormat.RGHalf);
		// The size is taken once at setup, so later screen size changes do not resize the texture.
		debugTex.Create();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		// The texture is null if setup never ran.
		if (debugTex != null)
		{
			debugTex.Release();	
		}
	}

	protected override void SceneUpdate()
	{
		base.SceneUpdate();

		if (Input.GetKeyDown(KeyCode.J))
		{
			debugDraw = !debugDraw;
		}

		// With speed 10, dist 20 and 3 seconds elapsed, 30 ping-pongs back to 10; the value stays
		// between 0 and 20.
		var operating = Mathf.PingPong(Time.time * speed, dist);
		// Read before the loop moves anything, so if the renderer's transform is in trsToMove this
		// is its matrix from before this frame's move.
		var previousM = mrNonInstanced.transform.localToWorldMatrix;
		foreach (var tr in trsToMove)
		{
			// Every listed transform gets the same ping-pong value through CopySetX.
			tr.position = tr.position.CopySetX(operating);
		}

		// take pass on RT for debugMat
		Graphics.Blit(debugTex, debugTex, debugMat);

		// get main cam
		var cam = CameraMarkerManager.GetCamera(eCameraMarkers.MAIN);

        // The projection is first adapted for the GPU with rendering into a texture, then
        // multiplied by the camera's view matrix.
        Matrix4x4 vp = GL.GetGPUProjectionMatrix(cam.projectionMatrix, true) * cam.worldToCameraMatrix;

		// set properties for previous mvp calc
		motionMPB.SetMatrix("_PreviousVP", cam.previousViewProjectionMatrix);
		motionMPB.SetMatrix("_PreviousM", previousM);
		motionMPB.SetMatrix("_NonJitteredVP", vp);
		mrNonInstanced.SetPropertyBlock(motionMPB);
	}

	protected virtual void OnGUI() 
	{
        // This also covers calls before setup, when debugTex is still null.
        if (!debugDraw || debugTex == null)
        {
            return;
        }

        // Integer division; at 1920x1080 with size 1024, the preview rectangle starts at (448,
        // 28).
        var cX = Screen.width / 2;
        var cY = Screen.height / 2;

        // Despite its name, this is the full width and height of the square preview.
        var hSize = debugGUISize;
        GUI.DrawTexture(new Rect(cX - hSize / 2, cY - hSize / 2, hSize, hSize), debugTex, ScaleMode.StretchToFill, false);
    }
}
