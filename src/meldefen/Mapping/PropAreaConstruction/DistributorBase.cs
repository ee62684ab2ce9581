using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace meldefen.Mapping.PropAreaConstruction
{
    /// <summary>
    /// Places distributables at the points a subclass picks: each point gets one of them (by weight) and a
    /// rotation after rotationMode.
    /// </summary>
    public abstract class DistributorBase
    {
        public enum eRotationMode
        {
            /// <summary>Identity rotation.</summary>
            NONE,
            /// <summary>Upright, turned about the vertical axis by a random multiple of 90 degrees.</summary>
            V90_UPWARD
        }

        public eRotationMode rotationMode = eRotationMode.NONE;
        protected readonly List<IDistributable> distributables;

        protected DistributorBase(List<IDistributable> distributables)
        {
            this.distributables = distributables;
        }

        public List<DistributorResult> Distribute()
        {
            var ret = new List<DistributorResult>();
            if (distributables == null || distributables.Count == 0) return ret;
            foreach (var p in GetPoints())
                ret.Add(new DistributorResult(p, GetRotation(), PickDistributable()));
            return ret;
        }

        protected abstract List<Vector3> GetPoints();

        private Quaternion GetRotation()
        {
            switch (rotationMode)
            {
                case eRotationMode.V90_UPWARD: return Quaternion.Euler(0, 90 * Random.Range(0, 4), 0);
                default: return Quaternion.identity;
            }
        }

        private IDistributable PickDistributable()
        {
            var r = Random.value * distributables.Sum(d => d.weight);
            return distributables.FirstOrDefault(d => (r -= d.weight) < 0) ?? distributables[distributables.Count - 1];
        }
    }
}
