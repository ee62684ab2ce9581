using System;
using UnityEngine;

namespace meldefen.Regiments.InstancedDrawers
{
    /// <summary>
    /// What an instanced batch draws: a mesh's sub-mesh with a material.
    /// </summary>
    [Serializable]
    public class DrawData
    {
        public Mesh mesh;
        public Material material;
        public int subMeshIndex;
        public bool castShadows;

        /// <summary>
        /// True when both would draw the same thing, so their instances can share a batch.
        /// </summary>
        public bool SameAs(DrawData other)
        {
            return other != null && other.mesh == mesh && other.material == material
                && other.subMeshIndex == subMeshIndex && other.castShadows == castShadows;
        }
    }
}
