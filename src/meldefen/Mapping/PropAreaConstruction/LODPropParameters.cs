using UnityEngine;

namespace meldefen.Mapping.PropAreaConstruction
{
    /// <summary>A prop drawn as meshes of falling detail (LOD0 first), all with one material.</summary>
    [CreateAssetMenu(menuName = "meldefen/LOD Prop Parameters")]
    public class LODPropParameters : ScriptableObject, IDistributable
    {
        public Mesh[] lodMeshes;
        public Material material;
        public float weight = 1f;

        float IDistributable.weight => weight;
    }
}
