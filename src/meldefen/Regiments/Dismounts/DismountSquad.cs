/*
 * The soldiers of one squad within a platoon's dismounted infantry.
 */
using System.Collections.Generic;

namespace meldefen.Regiments.Dismounts
{
    public class DismountSquad
    {
        public List<BoidCore> boids = new List<BoidCore>();
    }
}
