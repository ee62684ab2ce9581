using meldefen.Regiments.Units;
using UnityEngine;

namespace meldefen.Regiments
{
    /// <summary>
    /// Parameters asset of a platoon type: its units, their count and its dismounted squads.
    /// </summary>
    [CreateAssetMenu]
    public class PlatoonParameters : ScriptableObject
    {
        public bool isAA;
        public UnitParameters unitParameters;
        public int unitCount = 4;

        [Header("Dismounts")]
        public UnitParameters dismountParameters;
        public int squadCount = 1;
        public int squadSize = 4;
    }
}
