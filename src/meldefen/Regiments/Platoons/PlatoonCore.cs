using System.Collections.Generic;
using meldefen.Regiments.Commanders;
using meldefen.Regiments.Units;
using UnityEngine;

namespace meldefen.Regiments.Platoons
{
    /// <summary>
    /// A platoon: its units (children of this object), parameters, callsign, commander and stack.
    /// </summary>
    public class PlatoonCore : MonoBehaviour
    {
        public PlatoonParameters parameters;
        public string callsign;
        public Commander commander;
        public PlatoonStack stack;
        public LeaderModule leaderModule = new LeaderModule();
        public List<UnitCore> units = new List<UnitCore>();

        public Vector3 position => transform.position;

        /// <summary> Moves the platoon with all its units at once. </summary>
        public void Teleport(Vector3 pos)
        {
            transform.position = pos;
        }

        /// <summary>
        /// Takes the platoon out of the game; its unit models go back to their pools when returnToPools.
        /// </summary>
        public virtual void Remove(bool returnToPools)
        {
            units.ForEach(u => UnitConstructor.Dispose(u.gameObject, returnToPools));
            units.Clear();
            GameQueries.activePlayer.Forget(this);
            Destroy(gameObject);
        }
    }
}
