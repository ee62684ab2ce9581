/*
 * Draws a mesh through indirect instancing each frame and, when the rendering camera asks for
 * motion vectors, draws it again into the motion-vector target with a command buffer. Update
 * lazily creates the property block, argument buffer and command buffer, fills the block with time
 * and transform matrices, and issues the main draw. OnRenderObject reuses that same block and
 * argument buffer and adds camera matrices. The object matrix is saved after each draw so the next
 * frame can compare old and new positions. OnDisable releases the argument buffer and OnDestroy
 * disposes the command buffer; Update recreates the buffer on next use.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class TEST_MVinstancedMeshRenderer : MonoBehaviour
{
    [SerializeField]
    private Mesh mesh;
    [SerializeField]
    private Material material;

    private MaterialPropertyBlock _shaderSheet;
    private ComputeBuffer _drawArgsBuffer;

    /// <summary>
    /// Indirect draw arguments in the order index count, instance count, start index, base vertex,
    /// start instance; only the first two are written, so the rest stay zero.
    /// </summary>
    private uint[] _drawArgs = new uint[5];
    private CommandBuffer _motionVectorsPass;
    private Matrix4x4 _previousLocalToWorld;

    public bool doMotionPass = true;
    /// <summary>
    /// A box 10000 units across centred on the world origin, passed as the draw bounds so culling
    /// tests against it rather than against the mesh's own bounds.
    /// </summary>
    private readonly Bounds kBounds = new Bounds(Vector3.zero, Vector3.one * 10000);

    void OnDisable()
    {
        if (_drawArgsBuffer != null)
        {
            _drawArgsBuffer.Release();
            _drawArgsBuffer = null;
        }
    }

    void OnDestroy()
    {
        if (_motionVectorsPass != null)
        {
            _motionVectorsPass.Dispose();
        }
    }

	void Start ()
    {
        _previousLocalToWorld = transform.localToWorldMatrix;
	}

    private void Update()
    {
        if (mesh == null)
        {
            return;
        }
        DoLazyInitialization();

        _shaderSheet.Clear();
        // Outside play mode time is held at 0 and the step at 1/60, so shaders get stable values
        // in the editor.
        if(Application.isPlaying)
        {
            _shaderSheet.SetFloat("_CurrentTime", Time.time);
            _shaderSheet.SetFloat("_DeltaTime", Time.deltaTime);
        }
        else
        {
            _shaderSheet.SetFloat("_CurrentTime", 0);
            _shaderSheet.SetFloat("_DeltaTime", 1.0f / 60.0f);
        }
        _shaderSheet.SetMatrix("_LocalToWorld", transform.localToWorldMatrix);
        _shaderSheet.SetMatrix("_WorldToLocal", transform.worldToLocalMatrix);
        // Still last frame's matrix at this point; it is overwritten only after the draw below.
        _shaderSheet.SetMatrix("_PreviousM", _previousLocalToWorld);

        _drawArgs[0] = mesh.GetIndexCount(0);
        _drawArgs[1] = 1;
        // Uploaded every frame, so a changed mesh's index count for submesh 0 is picked up.
        _drawArgsBuffer.SetData(_drawArgs);

	    Graphics.DrawMeshInstancedIndirect(mesh, 0, material, kBounds, _drawArgsBuffer, 0, _shaderSheet,
        ShadowCastingMode.On, true, 0, null, LightProbeUsage.BlendProbes);
        _previousLocalToWorld = transform.localToWorldMatrix;
    }

    void OnRenderObject()
    {
        if (mesh == null)
        {
            return;
        }
        if (!doMotionPass)
        {
            return;
        }
        Camera cam = Camera.current;
        // The command buffer exists only after Update has run lazy initialization, which also
        // creates the property block and argument buffer used here.
        if (_motionVectorsPass != null && ((cam.depthTextureMode & DepthTextureMode.MotionVectors) != 0))
        {
            Matrix4x4 nonJitteredViewProjection = GL.GetGPUProjectionMatrix(cam.projectionMatrix, true) * cam.worldToCameraMatrix;

            _shaderSheet.SetMatrix("_PreviousVP", cam.previousViewProjectionMatrix);
            _shaderSheet.SetMatrix("_NonJitteredVP", nonJitteredViewProjection);

            _motionVectorsPass.Clear();
            // Colour goes to the motion-vector buffer while depth is taken from the camera target.
            _motionVectorsPass.SetRenderTarget(BuiltinRenderTextureType.MotionVectors, BuiltinRenderTextureType.CameraTarget);
            _motionVectorsPass.DrawMeshInstancedIndirect(mesh, 0, material, 0, _drawArgsBuffer, 0, _shaderSheet);
            Graphics.ExecuteCommandBuffer(_motionVectorsPass);
            Debug.Log("Executed Command buffer");
        }
    }

    void DoLazyInitialization()
    {
        if (_shaderSheet == null)
        {
            _shaderSheet = new MaterialPropertyBlock();
        }

        if (_drawArgsBuffer == null)
        {
            _drawArgsBuffer = new ComputeBuffer(1, 5 * sizeof(uint), ComputeBufferType.IndirectArguments);
        }

        if (_motionVectorsPass == null)
        {
            _motionVectorsPass = new CommandBuffer();
            _motionVectorsPass.name = "Motion Vectors";
        }
    }
}
