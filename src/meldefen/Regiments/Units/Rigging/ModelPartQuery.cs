using System;

namespace meldefen.Regiments.Units.Rigging
{
    /// <summary>
    /// Which marked parts to find: one part type, and either every part of it (index -1) or the one
    /// with that index.
    /// </summary>
    [Serializable]
    public class ModelPartQuery
    {
        public eModelPartType partType;
        public int index = -1;

        public bool Matches(ModelPartMarker marker)
        {
            return marker.partType == partType && (index < 0 || marker.index == index);
        }
    }
}
