using System;
using System.Collections.Generic;

namespace meldefen.Regiments.Units.Rigging
{
    /// <summary>
    /// Visual rig of a unit whose model is made of parts: which model nodes are which parts.
    /// </summary>
    public abstract class UnitMPSVisualRig : UnitVisualRig
    {
        /// <summary>
        /// Nodes whose name starts with nodeName (ignoring case) are parts of partType.
        /// </summary>
        [Serializable]
        public class PartBinding
        {
            public string nodeName;
            public eModelPartType partType;
        }

        public List<PartBinding> partBindings = new List<PartBinding>();

        public eModelPartType GetPartType(string nodeName)
        {
            var binding = partBindings.Find(b => !string.IsNullOrEmpty(b.nodeName) && nodeName.StartsWith(b.nodeName, StringComparison.OrdinalIgnoreCase));
            return binding?.partType ?? eModelPartType.NONE;
        }
    }
}
