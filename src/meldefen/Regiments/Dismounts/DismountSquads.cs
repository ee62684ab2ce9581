/*
 * The squads making up a platoon's dismounted infantry module.
 */
using System.Collections.Generic;

namespace meldefen.Regiments.Dismounts
{
    public class DismountSquads
    {
        public List<DismountSquad> squads = new List<DismountSquad>();
    }
}
