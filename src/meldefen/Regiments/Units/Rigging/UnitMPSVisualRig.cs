using System;
using System.Collections.Generic;
using UnityEngine;

namespace meldefen.Regiments.Units.Rigging
{
    /// <summary>
    /// Visual rig of a unit whose model is made of parts: which model nodes are which parts.
    /// </summary>
    public abstract class UnitMPSVisualRig : UnitVisualRig
    {
        [Serializable]
        public class PartBinding
        {
            /// <summary>
            /// Nodes whose name starts with this (ignoring case) get the part type.
            /// </summary>
            public string nodeName;
            public eModelPartType partType;
        }

        public List<PartBinding> partBindings = new List<PartBinding>();

        /// <summary>
        /// The part type of a node by its name, NONE when no binding matches.
        /// </summary>
        public eModelPartType GetPartType(string nodeName)
        {
            foreach (var binding in partBindings)
            {
                if (!string.IsNullOrEmpty(binding.nodeName)
                    && nodeName.StartsWith(binding.nodeName, StringComparison.OrdinalIgnoreCase))
                {
                    return binding.partType;
                }
            }
            return eModelPartType.NONE;
        }
    }
}
