using System.Collections.Generic;

namespace meldefen.Regiments.Zones
{
    /// <summary> The platoons (as construction data) to be placed in one zone. </summary>
    public class PCDGroup<T>
    {
        public T zone;
        public List<PlatoonConstructionData> pcds;

        public PCDGroup(T zone, List<PlatoonConstructionData> pcds)
        {
            this.zone = zone;
            this.pcds = pcds;
        }
    }
}
