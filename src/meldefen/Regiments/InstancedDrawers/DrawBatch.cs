using UnityEngine;
using UnityEngine.Rendering;

namespace meldefen.Regiments.InstancedDrawers
{
    /// <summary>
    /// One indirect instanced draw: this frame's TRS matrices of one DrawData. The draw manager empties
    /// it before each pre-draw update; its owners refill it.
    /// </summary>
    public class DrawBatch
    {
        private static readonly Bounds drawBounds = new Bounds(Vector3.zero, Vector3.one * 10000f);

        public readonly DrawData drawData;
        public readonly MaterialPropertyBlock mpb;
        public Matrix4x4[] matrices;
        public int count;
        public bool isShared { get; internal set; }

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
            if (size > matrices.Length) System.Array.Resize(ref matrices, Mathf.Max(size, matrices.Length * 2));
            for (; count < size; count++) matrices[count] = Matrix4x4.identity;
            count = size;
        }

        public void Add(Matrix4x4 trs)
        {
            EnsureSize(count + 1);
            matrices[count - 1] = trs;
        }

        /// <summary>
        /// Uploads the matrices (as _TRSBuffer) and issues one indirect draw of count instances.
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
            mpb.SetBuffer("_TRSBuffer", trsBuffer);

            Graphics.DrawMeshInstancedIndirect(drawData.mesh, drawData.subMeshIndex, drawData.material, drawBounds, argsBuffer, 0, mpb,
                drawData.castShadows ? ShadowCastingMode.On : ShadowCastingMode.Off);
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
