/*
 * Filters placed props to the LOD kinds given at construction, buckets them into chunkSize squares
 * in XZ, and for each chunk, kind and LOD level bakes one combined mesh under a chunk object
 * centred on its props.
 */
using System.Collections.Generic;
using System.Linq;
using meldefen.Mapping.PropAreaConstruction;
using UnityEngine;

namespace meldefen.Mapping.TerrainRendering
{
    /// <summary>
    /// Bakes placed LOD props into square chunks: per chunk, prop kind and LOD level one combined mesh,
    /// so a chunk draws its props in one call per level.
    /// </summary>
    public class LODChunker
    {
        public float chunkSize = 50f;
        private readonly List<LODPropParameters> parameters;

        public LODChunker(List<IDistributable> parameters)
        {
            this.parameters = parameters.OfType<LODPropParameters>().ToList();
        }

        /// <summary>A root object named `name` holding one child per chunk, each placed at its props' centre.</summary>
        public GameObject GenerateChunks(string name, List<DistributorResult> results)
        {
            var root = new GameObject(name);
            // Results of other kinds, such as impostor trees, are dropped here.
            var mine = results.Where(r => r.distributable is LODPropParameters p && parameters.Contains(p));
            foreach (var chunk in mine.GroupBy(r => ChunkKey(r.position, chunkSize)))
            {
                var go = new GameObject($"{name}_chunk_{chunk.Key.x}_{chunk.Key.y}");
                // The instance transforms below subtract this mean position, which keeps the
                // combined vertices near the chunk's origin.
                go.transform.position = chunk.Aggregate(Vector3.zero, (s, r) => s + r.position) / chunk.Count();
                go.transform.SetParent(root.transform);

                foreach (var kind in chunk.GroupBy(r => (LODPropParameters)r.distributable))
                {
                    for (var lod = 0; lod < kind.Key.lodMeshes.Length; lod++)
                    {
                        var combine = kind.Select(r => new CombineInstance
                        {
                            mesh = kind.Key.lodMeshes[lod],
                            transform = Matrix4x4.TRS(r.position - go.transform.position, r.rotation, Vector3.one)
                        }).ToArray();
                        var mesh = new Mesh();
                        // Submeshes are merged and matrices applied, so every instance ends up in
                        // one submesh drawn with the kind's single material.
                        mesh.CombineMeshes(combine, true, true, false);
                        var lodGo = new GameObject($"{kind.Key.name}_LOD{lod}");
                        // Passing false keeps the child at the chunk's origin, so the relative
                        // vertices land at their world positions.
                        lodGo.transform.SetParent(go.transform, false);
                        lodGo.AddComponent<MeshFilter>().sharedMesh = mesh;
                        lodGo.AddComponent<MeshRenderer>().sharedMaterial = kind.Key.material;
                    }
                }
            }
            return root;
        }

        /// <summary>
        /// Flooring sends negative coordinates down: with size 50, x = -10 gives key -1 and x =
        /// 49.9 gives 0; z becomes the key's y.
        /// </summary>
        internal static Vector2Int ChunkKey(Vector3 p, float size)
        {
            return new Vector2Int(Mathf.FloorToInt(p.x / size), Mathf.FloorToInt(p.z / size));
        }
    }
}
