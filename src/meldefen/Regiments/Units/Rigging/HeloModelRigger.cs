using System.Collections.Generic;
using UnityEngine;

namespace meldefen.Regiments.Units.Rigging
{
    /// <summary>
    /// Makes a rigged copy of a helicopter model: every node its visual rig binds gets a part marker.
    /// </summary>
    public class HeloModelRigger
    {
        private readonly UnitHeloMPSVisualRig visualRig;

        public HeloModelRigger(UnitHeloMPSVisualRig visualRig)
        {
            this.visualRig = visualRig;
        }

        /// <summary>
        /// A copy of model named name, its parts marked; warns when a rotor is missing.
        /// </summary>
        public GameObject Rig(string name, GameObject model)
        {
            GameObject rigged = Object.Instantiate(model);
            rigged.name = name;

            var partCounts = new Dictionary<eModelPartType, int>();
            MarkParts(rigged.transform, partCounts);

            foreach (var rotor in new[] { eModelPartType.MAIN_ROTOR, eModelPartType.TAIL_ROTOR })
            {
                if (!partCounts.ContainsKey(rotor))
                {
                    Debug.LogWarning($"{name}: no {rotor} part in {model.name}");
                }
            }
            return rigged;
        }

        private void MarkParts(Transform node, Dictionary<eModelPartType, int> partCounts)
        {
            var partType = visualRig.GetPartType(node.name);
            if (partType != eModelPartType.NONE)
            {
                partCounts.TryGetValue(partType, out int index);
                var marker = node.gameObject.AddComponent<ModelPartMarker>();
                marker.partType = partType;
                marker.index = index;
                partCounts[partType] = index + 1;
            }

            for (int ii = 0; ii < node.childCount; ii++)
            {
                MarkParts(node.GetChild(ii), partCounts);
            }
        }
    }
}
