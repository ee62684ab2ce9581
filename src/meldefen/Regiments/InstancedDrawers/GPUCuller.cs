using UnityEngine;

namespace meldefen.Regiments.InstancedDrawers
{
    /// <summary>
    /// Culls instances on the GPU; the indirect draw arguments it writes (index count, visible instance
    /// count, start index, base vertex, start instance) live in argsBuffer.
    /// </summary>
    public class GPUCuller
    {
        public ComputeBuffer argsBuffer;
    }
}
