/*
 * Times platoon spawning with pooled visual rigs. Scene setup pre-fills pools for the rig's
 * template and dead template. F5 clears earlier platoons and, after half a second, spawns
 * spawnPassCount platoons near this object. A stopwatch times the whole pass and each spawn.
 */
using meldefen.Regiments.Platoons;
using meldefen.Regiments.Commanders;
using meldefen.Regiments.Menu.GUI.SkirmishMenu;
using meldefen.Regiments.Units;
using meldefen.Regiments.Units.Rigging;

using System.Collections.Generic;

using UnityEngine;
using System.Collections;

namespace meldefen.Regiments
{
    public class TEST_PltSpawnTimes : SceneBehaviour {
        public PlatoonParameters pltParams;

        List<PlatoonCore> spawnedPlatoons;
        public int spawnPassCount = 10;

        protected override void OnSceneSetUp() {
            base.OnSceneSetUp();

            spawnedPlatoons = new List<PlatoonCore>();
            // Both the live and dead rig templates get pools of 20, so the spawns draw from warm
            // pools.
            PoolsManager.active.LazilyInitializeNewPool( pltParams.unitParameters.visualRig.template, 20 );
            PoolsManager.active.LazilyInitializeNewPool( pltParams.unitParameters.visualRig.deadTemplate, 20 );
        }

        protected override void SceneUpdate() {
            base.SceneUpdate();

            if ( Input.GetKeyDown( KeyCode.F5 ) ) Spawn();
        }

        void Spawn() {
            // Stopping coroutines first keeps a pass that is still waiting from a previous F5
            // press from running alongside the new one.
            StopAllCoroutines();

            // The previous platoons are removed before the list is cleared, so pool objects are
            // returned before the next timed pass.
            spawnedPlatoons.ForEach( p => p.Remove( true ) );
            spawnedPlatoons.Clear();

            StartCoroutine( SpawnPlts() );
        }

        IEnumerator SpawnPlts() {
            WaitForSeconds wfs = new WaitForSeconds( 0.5f );
            yield return wfs;

            DebugStopwatch stopwatch = new DebugStopwatch("", DebugStopwatch.StopwatchMode.INDENT_FROM_LAST);

            stopwatch.StartMeasure( "Pooled Spawn" );
            // This flag is static, so it switches pooled rigs on for every later UnitConstructor
            // use, not just this test.
            UnitConstructor.USE_VISRIG_POOLS = true;
            SpawnPass();
            stopwatch.StopAndReport();
        }

        void SpawnPass() {
            for ( int i = 0; i < spawnPassCount; i++ ) {
                DebugStopwatch stopwatch = new DebugStopwatch("", DebugStopwatch.StopwatchMode.INDENT_FROM_LAST);
                stopwatch.StartMeasure("- Entire spawn");

                // Each platoon gets its own spot from RandomizeCircular(50) around this object and
                // is spawned through the active player's platoon factory.
                PlatoonConstructionData pcd = new PlatoonConstructionData( pltParams, transform.position.RandomizeCircular(50) );
                PlatoonCore plt = GameQueries.activePlayer.platoonFactory.SpawnPlatoon( pcd );
                spawnedPlatoons.Add( plt );

                stopwatch.StopAndReport();
            }
        }

    }
}
