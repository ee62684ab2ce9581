using System.Collections.Generic;
using UnityEngine;

namespace meldefen.Regiments.Units.Rigging
{
    /// <summary>
    /// Marks a node of a rigged model as a part: its type and its index among the parts of that type.
    /// </summary>
    public class ModelPartMarker : MonoBehaviour
    {
        public eModelPartType partType;
        public int index;

        /// <summary>
        /// The marked nodes under root (root included) that the query matches, in hierarchy order.
        /// </summary>
        public static List<GameObject> FindGOs(GameObject root, ModelPartQuery query)
        {
            var found = new List<GameObject>();
            foreach (var marker in root.GetComponentsInChildren<ModelPartMarker>(true))
            {
                if (query.Matches(marker)) found.Add(marker.gameObject);
            }
            return found;
        }
    }
}
