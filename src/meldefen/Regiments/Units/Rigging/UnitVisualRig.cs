using UnityEngine;

namespace meldefen.Regiments.Units.Rigging
{
    /// <summary>
    /// The models of a unit: the live one and the wreck or body it leaves.
    /// </summary>
    [CreateAssetMenu]
    public class UnitVisualRig : ScriptableObject
    {
        public GameObject template;
        public GameObject deadTemplate;
    }
}
