using System.Linq;
using UnityEngine;

namespace meldefen.Regiments.Units.Rigging
{
    /// <summary>
    /// Makes rigged copies of helicopter models: every node the visual rig binds gets a part marker.
    /// </summary>
    public class HeloModelRigger
    {
        private readonly UnitHeloMPSVisualRig visualRig;

        public HeloModelRigger(UnitHeloMPSVisualRig visualRig)
        {
            this.visualRig = visualRig;
        }

        /// <summary>
        /// A copy of model named name, its parts marked and numbered per type in hierarchy order; warns
        /// when a rotor is missing.
        /// </summary>
        public GameObject Rig(string name, GameObject model)
        {
            GameObject rigged = Object.Instantiate(model);
            rigged.name = name;

            foreach (var node in rigged.GetComponentsInChildren<Transform>(true))
            {
                var partType = visualRig.GetPartType(node.name);
                if (partType == eModelPartType.NONE) continue;
                var marker = node.gameObject.AddComponent<ModelPartMarker>();
                marker.partType = partType;
                marker.index = rigged.GetComponentsInChildren<ModelPartMarker>(true).Count(m => m.partType == partType) - 1;
            }

            foreach (var rotor in new[] { eModelPartType.MAIN_ROTOR, eModelPartType.TAIL_ROTOR })
            {
                if (ModelPartMarker.FindGOs(rigged, new ModelPartQuery { partType = rotor }).Count == 0)
                {
                    Debug.LogWarning($"{name}: no {rotor} part in {model.name}");
                }
            }
            return rigged;
        }
    }
}
