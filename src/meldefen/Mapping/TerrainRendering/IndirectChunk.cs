using meldefen.Mapping.PropAreaConstruction;
using UnityEngine;

namespace meldefen.Mapping.TerrainRendering
{
    /// <summary>One chunk's instances of one prop kind, as the indirect drawer reads them (world matrices).</summary>
    public class IndirectChunk : MonoBehaviour
    {
        public IDistributable distributable;
        public Mesh mesh;
        public Material material;
        public Matrix4x4[] instances;
        public Bounds bounds;
    }
}
