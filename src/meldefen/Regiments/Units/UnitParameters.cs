using meldefen.Regiments.Units.Rigging;
using UnityEngine;

namespace meldefen.Regiments.Units
{
    /// <summary>
    /// Parameters asset of a unit type (a vehicle, or a soldier of a dismounted squad).
    /// </summary>
    [CreateAssetMenu]
    public class UnitParameters : ScriptableObject
    {
        public UnitVisualRig visualRig;
    }
}
