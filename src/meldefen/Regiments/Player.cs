using System.Collections.Generic;
using meldefen.Regiments.Commanders;
using meldefen.Regiments.Platoons;
using UnityEngine;

namespace meldefen.Regiments
{
    /// <summary>
    /// A player: commands platoons, spawns them through its factory, selects them and buys task forces.
    /// </summary>
    public class Player : MonoBehaviour
    {
        public Commander commander = new Commander();
        public List<PlatoonCore> platoons = new List<PlatoonCore>();
        public PlatoonSelection selection = new PlatoonSelection();
        public TaskForceShop tfShop = new TaskForceShop();

        PlatoonFactory _factory;
        public PlatoonFactory platoonFactory => _factory ??= new PlatoonFactory(this);

        /// <summary> Drops a removed platoon from the player's lists. </summary>
        public void Forget(PlatoonCore plt)
        {
            platoons.Remove(plt);
            selection.list.Remove(plt);
        }
    }
}
