using UnityEngine;

namespace meldefen.Regiments
{
    /// <summary>
    /// What the platoon factory needs to build one platoon.
    /// </summary>
    public class PlatoonConstructionData
    {
        public PlatoonParameters pltParams;
        public Vector3 position;
        /// <summary> Caps the unit count when set. </summary>
        public OptionalInt maxUnitCount = new OptionalInt();

        public PlatoonConstructionData(PlatoonParameters pltParams, Vector3 position)
        {
            this.pltParams = pltParams;
            this.position = position;
        }
    }
}
