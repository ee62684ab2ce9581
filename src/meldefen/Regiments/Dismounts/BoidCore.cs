using meldefen.Regiments.Platoons;
using meldefen.Regiments.Units;
using UnityEngine;

namespace meldefen.Regiments.Dismounts
{
    /// <summary> A soldier of a dismounted squad. </summary>
    public class BoidCore : MonoBehaviour
    {
        public PlatoonCore platoon;
        public UnitParameters parameters;
    }
}
