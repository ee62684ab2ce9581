using UnityEngine;

namespace meldefen.Formations
{
    /// <summary>
    /// count slots in one line across the formation's width (size.x), left to right, all facing forward.
    /// </summary>
    public class LineFormation
    {
        public int count;
        protected Vector3 origin;
        protected Quaternion rotation = Quaternion.identity;
        protected Vector3 size = Vector3.one;

        public LineFormation(int count)
        {
            this.count = count;
        }

        /// <summary> Centre, facing and extent (x across, z in depth) of the formation. </summary>
        public void SetFormationOrigin(Vector3 origin, Quaternion rotation, Vector3 size)
        {
            this.origin = origin;
            this.rotation = rotation;
            this.size = size;
        }

        public virtual FormationPoint GetPoint(int i)
        {
            return LinePoint(i, count, 0);
        }

        /// <summary> Slot i of a line of n slots, depth behind the origin. </summary>
        protected FormationPoint LinePoint(int i, int n, float depth)
        {
            float x = n > 1 ? size.x * (i / (n - 1f) - 0.5f) : 0;
            return new FormationPoint(origin + rotation * new Vector3(x, 0, -depth), rotation);
        }
    }
}
