using System.Collections.Generic;
using meldefen.Regiments.Platoons;

namespace meldefen.Formations
{
    /// <summary>
    /// Two lines: the first half of the slots (rounded up) in front, the rest half the depth behind.
    /// Platoons take the slots in the order they are added.
    /// </summary>
    public class TwoLineFormation : LineFormation
    {
        readonly List<PlatoonCore> platoons = new List<PlatoonCore>();

        public TwoLineFormation(int count) : base(count) { }

        public void AddPlatoon(PlatoonCore plt)
        {
            platoons.Add(plt);
        }

        public FormationPoint GetPoint(PlatoonCore plt)
        {
            return GetPoint(platoons.IndexOf(plt));
        }

        public override FormationPoint GetPoint(int i)
        {
            int front = (count + 1) / 2;
            return i < front ? LinePoint(i, front, 0) : LinePoint(i - front, count - front, size.z * 0.5f);
        }
    }
}
