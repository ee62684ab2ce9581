using UnityEngine;
using UnityEngine.Rendering;

namespace meldefen.Regiments.InstancedDrawers
{
    /// <summary>
    /// One indirect instanced draw: the TRS matrices of this frame's instances of one DrawData.
    /// The draw manager empties it before each pre-draw update; its owners refill it.
    /// </summary>
    public class DrawBatch
    {
        public const string TRSBufferName = "_TRSBuffer";

        public readonly DrawData drawData;
        public readonly MaterialPropertyBlock mpb;
        public Matrix4x4[] matrices;
        public int count;
        public bool isShared { get; private set; }

        private ComputeBuffer trsBuffer;
        private ComputeBuffer argsBuffer;
        private readonly uint[] args = new uint[5];

        public DrawBatch(DrawData drawData, MaterialPropertyBlock mpb, int capacity)
        {
            this.drawData = drawData;
            this.mpb = mpb ?? new MaterialPropertyBlock();
            matrices = new Matrix4x4[Mathf.Max(1, capacity)];
        }

        /// <summary>
        /// Makes the batch hold size entries, growing its storage when needed; new entries are identity.
        /// </summary>
        public void EnsureSize(int size)
        {
            Reserve(size);
            for (int ii = count; ii < size; ii++)
            {
                matrices[ii] = Matrix4x4.identity;
            }
            count = size;
        }

        internal DrawBatch MarkShared()
        {
            isShared = true;
            return this;
        }

        public void Add(Matrix4x4 trs)
        {
            Reserve(count + 1);
            matrices[count++] = trs;
        }

        private void Reserve(int size)
        {
            if (size <= matrices.Length) return;
            System.Array.Resize(ref matrices, Mathf.Max(size, matrices.Length * 2));
        }

        /// <summary>
        /// Uploads the matrices and issues one indirect draw of count instances.
        /// </summary>
        public void Draw()
        {
            if (count == 0 || drawData.mesh == null || drawData.material == null) return;

            if (trsBuffer == null || trsBuffer.count != matrices.Length)
            {
                trsBuffer?.Release();
                trsBuffer = new ComputeBuffer(matrices.Length, 16 * 4);
            }
            argsBuffer ??= new ComputeBuffer(1, 5 * sizeof(uint), ComputeBufferType.IndirectArguments);

            trsBuffer.SetData(matrices);
            args[0] = drawData.mesh.GetIndexCount(drawData.subMeshIndex);
            args[1] = (uint)count;
            argsBuffer.SetData(args);
            mpb.SetBuffer(TRSBufferName, trsBuffer);

            Graphics.DrawMeshInstancedIndirect(drawData.mesh, drawData.subMeshIndex, drawData.material, GetBounds(),
                argsBuffer, 0, mpb, drawData.castShadows ? ShadowCastingMode.On : ShadowCastingMode.Off, true, 0, null,
                LightProbeUsage.BlendProbes);
        }

        /// <summary>
        /// World bounds around every instance position, padded by the mesh's own size.
        /// </summary>
        private Bounds GetBounds()
        {
            Bounds bounds = new Bounds(matrices[0].GetColumn(3), Vector3.zero);
            for (int ii = 1; ii < count; ii++)
            {
                bounds.Encapsulate((Vector3)matrices[ii].GetColumn(3));
            }
            bounds.Expand(drawData.mesh.bounds.size.magnitude * 2f);
            return bounds;
        }

        public void Release()
        {
            trsBuffer?.Release();
            argsBuffer?.Release();
            trsBuffer = argsBuffer = null;
            count = 0;
        }
    }
}
