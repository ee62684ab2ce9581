using System.Collections.Generic;
using meldefen.Regiments.Platoons;

namespace meldefen.Regiments
{
    /// <summary> The platoons the player has selected. </summary>
    public class PlatoonSelection
    {
        public List<PlatoonCore> list = new List<PlatoonCore>();
    }
}
