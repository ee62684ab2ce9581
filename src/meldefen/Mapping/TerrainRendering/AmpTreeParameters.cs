using meldefen.Mapping.PropAreaConstruction;
using UnityEngine;

namespace meldefen.Mapping.TerrainRendering
{
    /// <summary>A tree drawn only as an impostor (a baked billboard mesh and its material).</summary>
    [CreateAssetMenu(menuName = "meldefen/Amp Tree Parameters")]
    public class AmpTreeParameters : ScriptableObject, IDistributable
    {
        public Mesh impostorMesh;
        public Material impostorMaterial;
        public float weight = 1f;

        float IDistributable.weight => weight;
    }
}
