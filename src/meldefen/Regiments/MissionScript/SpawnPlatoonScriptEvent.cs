/*
 * Spawns a mission platoon at scene set-up: OnSceneSetUp calls Fire, which builds it through the
 * active player's platoon factory at this object's position.
 */
using meldefen.Regiments.Platoons;
using UnityEngine;

namespace meldefen.Regiments.MissionScript
{
    /// <summary>
    /// Mission event: spawns a platoon of pltParams here when the scene is set up.
    /// </summary>
    public class SpawnPlatoonScriptEvent : SceneBehaviour
    {
        public PlatoonParameters pltParams;

        public PlatoonCore lastSpawnedInstance { get; protected set; }

        public override bool IS_UPDATE_RECEIVER => false;

        protected override void OnSceneSetUp()
        {
            base.OnSceneSetUp();
            Fire();
        }

        public virtual void Fire()
        {
            // Overrides call base.Fire first, then read this property to work on the platoon just
            // spawned.
            lastSpawnedInstance = Spawn(pltParams, transform.position);
        }

        protected static PlatoonCore Spawn(PlatoonParameters p, Vector3 pos)
        {
            return GameQueries.activePlayer.platoonFactory.SpawnPlatoon(new PlatoonConstructionData(p, pos));
        }
    }
}
