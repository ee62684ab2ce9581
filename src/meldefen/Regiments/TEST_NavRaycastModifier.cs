/*
 * Finds a path between two points with the pathfinder and draws both the path before raycast
 * processing, in white, and the processed result, in green. This lets the raycast modifier's
 * smoothing be compared. Nothing is drawn when either point is missing or no path is found.
 */
using meldefen.Regiments.Navigation;

using System.Collections.Generic;

using UnityEngine;

namespace meldefen.Regiments
{
    public class TEST_NavRaycastModifier : MonoBehaviour {
        public GameObject pointA;
        public GameObject pointB;

        public UNavPathfinder pathfinder;

        protected UNavRaycastModifier pathMod;
        public ePathfindingMode pfMode;
        public eMoveNavType navType;

        void OnDrawGizmos() {
            if ( pointA == null || pointB == null ) return;

            // The modifier is built once with the navType current at that moment. The pathfinder's
            // nav type, by contrast, is set on every draw.
            if ( pathMod == null ) pathMod = new UNavRaycastModifier(navType);
            pathfinder.SetNavType(navType);
        
            List<Vector3> r;
            if ( pathfinder.TryGetPath( pointA.transform.position, pointB.transform.position, out r, pfMode ) ) {
                var rm = pathMod.ProcessPath( r );
                // preprocPath is read from the modifier after ProcessPath, which shows the path as
                // the modifier held it before processing.
                Visualizer.basics().Path( pathMod.preprocPath, Color.white );
                Visualizer.basics().Path( rm, Color.green );
                Visualizer.basics().Points( pathMod.preprocPath, Color.white, 10 );
                Visualizer.basics().Points( rm, Color.green, 5 );
            }
        }

    }
}
