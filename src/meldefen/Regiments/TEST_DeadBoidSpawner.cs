/*
 * After scene post-setup, takes the first boid of the first squad in the platoon last spawned by
 * the referenced script event. Each press of K then spawns a dead copy of that boid.
 */
using meldefen.Regiments.Dismounts;
using meldefen.Regiments.MissionScript;
using meldefen.Regiments.Platoons;
using UnityEngine;

namespace meldefen.Regiments
{
    public class TEST_DeadBoidSpawner : SceneBehaviour
    {
        public SpawnDamagedPlatoonScriptEvent spawnPlt;

        BoidCore boid;

        protected override void OnScenePostSetUp()
        {
            base.OnScenePostSetUp();

            // The casts throw if the spawned instance is not a platoon, and the index-zero lookups
            // throw if it has no squads or boids.
            boid = ((PlatoonBaseClass)((SpawnPlatoonScriptEvent)spawnPlt).lastSpawnedInstance).dismounts.dismSquads.squads[0].boids[0];
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.K))
            {
                DeadBoidController.SpawnDeadBoid(boid);
            }
        }
    }
}
