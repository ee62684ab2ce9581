/*
 * Copies the source mesh and writes each vertex's height, normalised between the lowest and
 * highest Y of the mesh bounds, into X of the fourth UV channel.
 */
using meldefen;
using UnityEngine;

public class TEST_RelHeight : MonoBehaviour
{
    public Mesh _mesh;
    public Mesh processedMesh;

    private void BakeNormalizedMesh()
    {
        if (_mesh == null)
            return;

        processedMesh = Instantiate(_mesh);
        processedMesh.name = _mesh.name + "_norm";

        var vertCount = processedMesh.vertexCount;
        Vector3[] verts = processedMesh.vertices;
        Vector2[] uvs = new Vector2[vertCount];
        for (int i = 0; i < vertCount; i++)
        {
            // Example: bounds Y from -1 to 3 and a vertex at Y 1 give 0.5; a flat mesh gives 0 for
            // every vertex.
            float lerp = Mathf.InverseLerp(processedMesh.bounds.min.y, processedMesh.bounds.max.y, verts[i].y);

            uvs[i] = new Vector2(lerp, 0);
        }

        processedMesh.vertices = verts;
        processedMesh.uv4 = uvs;

        processedMesh.RecalculateBounds();
    }
}
