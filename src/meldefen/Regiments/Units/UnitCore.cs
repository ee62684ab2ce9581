using meldefen.Regiments.Commanders;
using meldefen.Regiments.Platoons;
using UnityEngine;

namespace meldefen.Regiments.Units
{
    /// <summary> A unit (vehicle) of a platoon, on its visual rig's model. </summary>
    public class UnitCore : MonoBehaviour
    {
        public PlatoonCore platoon;
        public UnitParameters parameters;

        public Commander commander => platoon.commander;

        /// <summary> Leaves the wreck in its place and drops out of its platoon. </summary>
        public void Kill()
        {
            UnitConstructor.BuildVisual(parameters.visualRig.deadTemplate, transform.position, transform.rotation, null);
            platoon.units.Remove(this);
            UnitConstructor.Dispose(gameObject, UnitConstructor.USE_VISRIG_POOLS);
        }
    }
}
