/*
 * Merges the meshes of several skinned renderers into one mesh and assigns it to the result
 * renderer, tagging each source's vertices with its list position in the fourth UV channel.
 */
using System.Collections.Generic;
using UnityEngine;

public class TEST_SMRCombine : MonoBehaviour
{
    public Animator animator;
    public List<SkinnedMeshRenderer> sourceSMRs;
    public SkinnedMeshRenderer resultSMR;
    
    public void Combine()
    {
        resultSMR.sharedMesh = CombineSMRs();
    }

    private Mesh CombineSMRs()
    {
        Mesh mesh = new Mesh();
        // Each source mesh is copied with uv4 set to its index and merged using an identity transform.
        CombineInstance[] meshes = new CombineInstance[sourceSMRs.Count];

        for (int i = 0; i < sourceSMRs.Count; i++)
        {
            CombineInstance ci = new CombineInstance
            {
                mesh = GetMeshForCombining(sourceSMRs[i], i),
                transform = Matrix4x4.identity
            };

            meshes[i] = ci;
        }
        
        // Submeshes are merged into one, the identity matrices are applied, and no lightmap data
        // is carried over.
        mesh.CombineMeshes(meshes, true, true, false);
        mesh.RecalculateBounds();

        return mesh;
    }

    /// <summary>
    /// Works on a copy, so the source's shared mesh keeps its own UVs. Example: the third source
    /// gets (2, 0) in uv4 on every vertex.
    /// </summary>
    private Mesh GetMeshForCombining(SkinnedMeshRenderer smr, float texSetID)
    {
        Mesh newMesh = Instantiate(smr.sharedMesh);
        newMesh.name = smr.sharedMesh.name;

        var uv4 = new Vector2[newMesh.vertexCount];
        for (int i = 0; i < newMesh.vertexCount; i++)
            uv4[i] = new Vector2(texSetID, 0);

        newMesh.uv4 = uv4;

        return newMesh;
    }
}
