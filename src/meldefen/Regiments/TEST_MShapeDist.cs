/*
 * Measures and draws the distance from a reference point to the first shape produced by a map path
 * holder. The closest point on the shape is linked to the reference with a yellow line, and the
 * distance is written with one decimal.
 */
using UnityEngine;

namespace meldefen.Regiments
{
    public class TEST_MShapeDist : MonoBehaviour {
        public meldefen.Mapping.Markup.MapPathHolder mapShape;
        public Transform refPoint;


        void OnDrawGizmos() {
            if ( mapShape == null ) return;

            // Only the first MShape returned is measured. Any others are ignored.
            MShape shape = mapShape.GetMShapes( null, new meldefen.Mapping.MapPathRequestSettings( 5, true, true, false ) )[0];
            float dist = Math3d.Queries.DistancePointToMShape( shape, refPoint.position );
            Vector3 onShape = shape.GetClosestPoint( refPoint.position );

            Visualizer.primitives().Line( refPoint.position, onShape, Color.yellow );
            Visualizer.basics().MShape( shape, Color.grey );
            GizmoText.DrawText( dist.ToString("0.0"), refPoint.position, Color.green, 14 );

        }

    }
}
