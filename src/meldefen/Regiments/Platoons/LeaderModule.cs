using System.Collections.Generic;

namespace meldefen.Regiments.Platoons
{
    /// <summary> The platoons a leader platoon commands. </summary>
    public class LeaderModule
    {
        public List<PlatoonCore> slavePlts = new List<PlatoonCore>();
    }
}
