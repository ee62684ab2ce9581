/*
 * At scene setup, builds a Unity CullingGroup over a flat grid of points around this object, then
 * draws as gizmos the points that fall in one chosen distance band. Each grid node gets a bounding
 * sphere whose radius is half the grid step. Distances are measured from the main marker camera,
 * and band edges come from distanceBands. The group is disposed on disable.
 */
using System.Collections.Generic;
using meldefen;
using meldefen.Regiments.Platoons;
using UnityEngine;
using Random = UnityEngine.Random;

namespace meldefen.Regiments
{
    public class TEST_CGGroups : SceneBehaviour
    {
        private CullingGroup cullingGroup;
        private List<Vector3> points;
        private int[] visibleIndices;

        public float gridSize = 200f;
        public float gridStep = 5f;
        public float[] distanceBands = new float[] { 25, 50, 75, 100 };
        public int bandToDisplay;

        protected override void OnSceneSetUp()
        {
            base.OnSceneSetUp();

            GenerateCG();
        }

        private void OnDisable()
        {
            cullingGroup.Dispose();
        }

        private void GenerateCG()
        {
            cullingGroup = new CullingGroup();

            points = GetPoints();

            // visibleIndices is sized to the point count, so one query can return every sphere.
            BoundingSphere[] spheres = new BoundingSphere[points.Count];
            visibleIndices = new int[points.Count];

            for (int ii = 0; ii < points.Count; ii++)
            {
                // A radius of gridStep / 2 makes neighbouring spheres meet along the grid axes;
                // with a step of 5, each radius is 2.5.
                spheres[ii] = new BoundingSphere(points[ii], gridStep / 2f);
            }

            cullingGroup.SetBoundingSpheres(spheres);
            // Only the first count spheres in the array are considered; here that is all of them.
            cullingGroup.SetBoundingSphereCount(spheres.Length);

            cullingGroup.targetCamera = CameraMarkerManager.GetCamera(eCameraMarkers.MAIN);
            cullingGroup.SetDistanceReferencePoint(cullingGroup.targetCamera.transform);
            // Distance bands are measured from the camera transform, with band index 0 nearest to
            // it.
            cullingGroup.SetBoundingDistances(distanceBands);
        }

        private List<Vector3> GetPoints()
        {
            RegularGrid rg = new RegularGrid(transform.position, gridSize, gridStep, gridStep);
            return rg.GetNodesFlat();
        }

        private void OnDrawGizmos()
        {
            // Nothing is drawn until setup has built the group.
            if (cullingGroup == null) return;

            Visualizer.basics(eVisType.Gizmo).Points(points, Color.cyan, 1f);

            // Fills visibleIndices from position 0 with the spheres in the chosen distance band
            // and returns how many were written.
            int visibleIndexCount = cullingGroup.QueryIndices(bandToDisplay, visibleIndices, 0);

            for (int ii = 0; ii < visibleIndexCount; ii++)
            {
                Visualizer.primitives(eVisType.Gizmo).Point(points[visibleIndices[ii]], Color.green, gridStep / 2f);
            }
        }
    }
}
