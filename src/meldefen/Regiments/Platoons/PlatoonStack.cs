using System.Collections.Generic;

namespace meldefen.Regiments.Platoons
{
    /// <summary>
    /// Platoons that act as one: a leader and the platoons following it.
    /// </summary>
    public class PlatoonStack
    {
        public List<PlatoonCore> platoons = new List<PlatoonCore>();

        public PlatoonStack(PlatoonCore leader)
        {
            platoons.Add(leader);
        }
    }
}
