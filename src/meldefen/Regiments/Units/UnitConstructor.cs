using meldefen.Regiments.Platoons;
using UnityEngine;

namespace meldefen.Regiments.Units
{
    /// <summary>
    /// Builds units from their visual rigs, from the pools when USE_VISRIG_POOLS is on.
    /// </summary>
    public static class UnitConstructor
    {
        public static bool USE_VISRIG_POOLS = false;

        public static UnitCore BuildUnit(PlatoonCore plt, UnitParameters up, Vector3 pos)
        {
            GameObject go = BuildVisual(up.visualRig.template, pos, plt.transform.rotation, plt.transform);
            UnitCore unit = go.GetComponent<UnitCore>() ?? go.AddComponent<UnitCore>();
            unit.platoon = plt;
            unit.parameters = up;
            return unit;
        }

        public static GameObject BuildVisual(GameObject template, Vector3 pos, Quaternion rot, Transform parent)
        {
            if (USE_VISRIG_POOLS) return PoolsManager.Instantiate(template, pos, rot, parent, true);
            return Object.Instantiate(template, pos, rot, parent);
        }

        /// <summary> Returns a unit's model to its pool, or destroys it. </summary>
        public static void Dispose(GameObject go, bool toPool)
        {
            if (toPool) PoolsManager.active.Release(go);
            else Object.Destroy(go);
        }
    }
}
