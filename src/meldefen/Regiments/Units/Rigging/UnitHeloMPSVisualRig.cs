using UnityEngine;

namespace meldefen.Regiments.Units.Rigging
{
    /// <summary>
    /// Visual rig of a helicopter model.
    /// </summary>
    [CreateAssetMenu(menuName = "Regiments/Rigging/Helo Visual Rig")]
    public class UnitHeloMPSVisualRig : UnitMPSVisualRig
    {
    }
}
