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

        public bool SameAs(DrawData o) => o != null && o.mesh == mesh && o.material == material && o.subMeshIndex == subMeshIndex && o.castShadows == castShadows;
    }
}
