/*
 * Lays out a set of spawned platoons in a two-line formation and draws each slot in the scene
 * view, so rotating the formation toward a target can be checked by eye. Scene setup starts a
 * coroutine that collects the platoons once the spawn events have instances and registers them
 * with a TwoLineFormation. Gizmo drawing does nothing until that coroutine sets initDone. After
 * that, every draw re-places the formation at this transform, facing tgtTr.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using meldefen.Regiments.MissionScript;
using meldefen.Regiments.Platoons;
using meldefen.Formations;
using System;
using System.Collections;

namespace meldefen.Regiments
{
    public class TEST_FormationRotation : SceneBehaviour {
        public List<SpawnPlatoonScriptEvent> pses;
        public float width = 120;
        public Transform tgtTr;

        bool initDone = false;
        List<PlatoonCore> plts;
        TwoLineFormation formationShape;
        protected override void OnSceneSetUp() {
            base.OnSceneSetUp();
            StartCoroutine( InitCoroutine() );
        }

        /// <summary>
        /// The 1.5 s wait uses real time, so Time.timeScale does not stretch or freeze it. Only
        /// after the wait is lastSpawnedInstance read from each event.
        /// </summary>
        private IEnumerator InitCoroutine() {
            yield return new WaitForSecondsRealtime(1.5f);

            plts = pses.Select( pse => pse.lastSpawnedInstance ).ToList();
            // The formation is sized from the collected platoon count before any platoon is added,
            // so the counts match.
            formationShape = new TwoLineFormation( plts.Count );
            plts.ForEach( p => formationShape.AddPlatoon( p ) );

            initDone = true;
        }

        void OnDrawGizmos() {
            if ( !initDone ) return;

            // The origin and facing are set again on every gizmo draw. Moving this object or tgtTr
            // in the editor therefore updates the slots right away.
            formationShape.SetFormationOrigin( transform.position, WPUtils.LookRotation( tgtTr.position-transform.position )._Y(), Vector3.one * width );

            Visualizer.primitives().Line( tgtTr.position, transform.position, Color.red );

            for ( int i = 0; i < plts.Count; i++ ) {
                PlatoonCore p = plts[i];
                FormationPoint sp = formationShape.GetPoint(p);

                Visualizer.primitives().Point( sp.position, Color.green, 10 );
                // The yellow ray shows each slot's facing, 15 units long.
                Visualizer.primitives().Ray( sp.position, sp.rotation * Vector3.forward * 15, Color.yellow );
                    
                GizmoText.DrawText( "FP: " + i, sp.position, Color.green, 14, 24 );
            }

        }

    }
}
