/*
 * Previews how a group of platoons would be assigned to slots of a line formation at a
 * destination, and draws the result as gizmos. The center of mass of the front and rear platoons
 * defines a current line across the move direction. The destination and yAngle define the target
 * line. Front platoons are projected onto the current line and ordered along it. Target slots are
 * ordered along the target line. Matching equal indices pairs each platoon with a slot so that the
 * two orders run in the same direction.
 */
using System.Collections.Generic;
using UnityEngine;
using meldefen.Regiments.Platoons;
using System;
using System.Linq;

using meldefen.Math3d;
using meldefen.Formations;

namespace meldefen.Regiments
{
    public class TEST_GroupDestinations : MonoBehaviour {
        public List<GameObject> plts;
        public List<GameObject> rearPlts;
        public GameObject desination;

        /// <summary>
        /// The destination is flattened with _XZ before use.
        /// </summary>
        public Vector3 to => desination.transform.position._XZ();

        public float formWidth = 100;
        public float yAngle;

        void OnDrawGizmos() {
            // Drawing stops if either list is null or empty, or if no destination is set.
            if ( this.plts.IsNullOrEmpty() || this.rearPlts.IsNullOrEmpty() || desination == null ) return;

            Quaternion lineDir = Quaternion.Euler( 0, yAngle, 0 ); 

            // This local list of positions hides the plts field for the rest of the method, and
            // the same holds for rearPlts.
            List<Vector3> plts = this.plts.Select(p => p.transform.position).ToList();
            List<Vector3> rearPlts = this.rearPlts.Select(p => p.transform.position).ToList();

            List<Vector3> allPlts = new List<Vector3>();
            allPlts.AddRange( plts );
            allPlts.AddRange( rearPlts );

            // Rear platoons only shift this center of mass. They get no slots of their own.
            Vector3 com = Queries.GetCenterOfMass( allPlts );
            Visualizer.primitives().Point( com, Color.red, 4 );

            Visualizer.primitives().Circle( to, Color.yellow, 8 );

            Quaternion lineMoveDir = WPUtils.HorizontalLookAt( to - com );
            // Each end point lies 0.75 × formWidth from the center. With formWidth 100, l and r
            // are 75 units on either side, 150 apart.
            Vector3 l = com + lineMoveDir * Vector3.right * formWidth * 0.75f;
            Vector3 r = com - lineMoveDir * Vector3.right * formWidth * 0.75f;
            Visualizer.primitives().Circle( l, Color.cyan, 2 );
            Visualizer.primitives().Point( r, Color.cyan, 2 );
            Visualizer.primitives().Line( l, r, Color.cyan/4 );

            // The target line uses the fixed yAngle rotation, not the move direction, so the two
            // lines can point opposite ways.
            Vector3 l1 = to + lineDir * Vector3.right * formWidth * 0.75f;
            Vector3 r1 = to - lineDir * Vector3.right * formWidth * 0.75f;
            Visualizer.primitives().Circle( l1, Color.cyan, 2 );
            Visualizer.primitives().Point( r1, Color.cyan, 2 );
            Visualizer.primitives().Line( l1, r1, Color.cyan/4 );

            // The lines count as flipped when their left-to-right directions differ by more than
            // 90°, which gives a negative dot product.
            bool flipped = Vector3.Dot( (r-l).normalized, (r1-l1).normalized ) < 0;
            
            // Slots are made only for the front platoons, so every index i has both a slot and a
            // projected platoon.
            LineFormation lf = new LineFormation(plts.Count);
            lf.SetFormationOrigin( to, lineDir, Vector3.one * formWidth );

            List<LinkedPos> positions = new List<LinkedPos>();
            for ( int i = 0; i < plts.Count; i++ ) positions.Add( new LinkedPos( i, lf.GetPoint(i).position ) );

            var spSorter = new LinkedSorter();
            // LinkedSorter puts points farther from refPoint first. Slots therefore start at the
            // end nearest r1.
            spSorter.refPoint = l1;
            positions.Sort( spSorter );

            List<LinkedPos> comPositions = new List<LinkedPos>();
            for ( int i = 0; i < plts.Count; i++ ) comPositions.Add( new LinkedPos( i, Math3d.Queries.ProjectPointOnSegment( l, r, plts[i] ) ) );

            var comSorter = new LinkedSorter();
            // Without a flip, ordering from l starts near r, which matches r1. With a flip, l
            // lines up with r1, so r is used as the reference instead.
            comSorter.refPoint = flipped ? r : l;
            comPositions.Sort( comSorter );
            
            for ( int i = 0; i < comPositions.Count; i++ ) {
                Vector3 p = comPositions[i].point;
                Visualizer.primitives().Circle( p, Color.green, 2 );
                GizmoText.DrawText( i.ToString(), p, Color.green, 8, 10 );
            }

            // The i-th platoon along the current line is paired with the i-th slot. pltID maps
            // back to the platoon's original position, and the local to hides the property.
            for ( int i = 0; i < comPositions.Count; i++ ) {
                Vector3 from = plts[comPositions[i].pltID];
                Vector3 to = positions[i].point;

                Visualizer.primitives().Line( from, to, Color.green );
                Visualizer.primitives().Circle( to, Color.green, 2 );

                GizmoText.DrawText( i.ToString(), to, Color.green, 8, 10 );

            }

        }

        /// <summary>
        /// Ties a point back to the index of the platoon it came from, so sorting does not lose
        /// which platoon it belongs to.
        /// </summary>
        public class LinkedPos {
            public int pltID;
            public Vector3 point;

            public LinkedPos( int pltID, Vector3 point ) {
                this.pltID = pltID;
                this.point = point;
            }
        }
        /// <summary>
        /// Orders plain points by horizontal distance to refPoint, descending. It returns 1 when A
        /// is closer, so A sorts after B.
        /// </summary>
        public class AdjSorter : IComparer<Vector3> {
            public Vector3 refPoint;

            public int Compare(Vector3 posA, Vector3 posB) {
                if ( refPoint.XZDistTo(posA) < refPoint.XZDistTo(posB) ) return 1;
                if ( refPoint.XZDistTo(posA) > refPoint.XZDistTo(posB) ) return -1;
                return 0;
            }
        }

        /// <summary>
        /// Uses the same descending horizontal-distance order as AdjSorter, applied to each
        /// LinkedPos point.
        /// </summary>
        public class LinkedSorter : IComparer<LinkedPos> {
            public Vector3 refPoint;

            public int Compare(LinkedPos posA, LinkedPos posB) {
                if ( refPoint.XZDistTo(posA.point) < refPoint.XZDistTo(posB.point) ) return 1;
                if ( refPoint.XZDistTo(posA.point) > refPoint.XZDistTo(posB.point) ) return -1;
                return 0;
            }
        }

    }
}
