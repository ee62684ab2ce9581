using UnityEngine;

namespace meldefen.Regiments.Units.Rigging
{
    /// <summary>
    /// Visual rig of a land unit model.
    /// </summary>
    [CreateAssetMenu(menuName = "Regiments/Rigging/Land Visual Rig")]
    public class UnitLandMPSVisualRig : UnitMPSVisualRig
    {
    }
}
