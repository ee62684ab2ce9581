using System.Collections.Generic;

namespace meldefen.Regiments.Commanders
{
    /// <summary> A task force in the shop: the platoons its parameters list, ready to be built. </summary>
    public class TaskForce
    {
        public TaskForceParameters parameters;
        public List<PlatoonConstructionData> pcds = new List<PlatoonConstructionData>();

        public TaskForce(TaskForceParameters parameters)
        {
            this.parameters = parameters;
            parameters.platoons.ForEach(p => pcds.Add(new PlatoonConstructionData(p, UnityEngine.Vector3.zero)));
        }
    }
}
