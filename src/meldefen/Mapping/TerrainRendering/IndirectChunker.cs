using System.Collections.Generic;
using System.Linq;
using meldefen.Mapping.PropAreaConstruction;
using UnityEngine;

namespace meldefen.Mapping.TerrainRendering
{
    /// <summary>
    /// Sorts placed props into square chunks for indirect instanced drawing: per chunk and prop kind an
    /// IndirectChunk holds the instance matrices, their bounds, and for impostor trees the mesh and material.
    /// </summary>
    public class IndirectChunker
    {
        public float chunkSize = 50f;

        public GameObject GenerateChunks(string name, List<DistributorResult> results)
        {
            var root = new GameObject(name);
            foreach (var chunk in results.GroupBy(r => LODChunker.ChunkKey(r.position, chunkSize)))
            {
                var go = new GameObject($"{name}_chunk_{chunk.Key.x}_{chunk.Key.y}");
                go.transform.SetParent(root.transform);
                foreach (var kind in chunk.GroupBy(r => r.distributable))
                {
                    var ic = go.AddComponent<IndirectChunk>();
                    var amp = kind.Key as AmpTreeParameters;
                    ic.distributable = kind.Key;
                    ic.mesh = amp != null ? amp.impostorMesh : null;
                    ic.material = amp != null ? amp.impostorMaterial : null;
                    ic.instances = kind.Select(r => Matrix4x4.TRS(r.position, r.rotation, Vector3.one)).ToArray();
                    ic.bounds = new Bounds(kind.First().position, Vector3.zero);
                    foreach (var r in kind) ic.bounds.Encapsulate(r.position);
                }
            }
            return root;
        }
    }
}
