/*
 * Finds the terrain point under the mouse by stepping along the camera ray STEP metres at a time,
 * up to MAX_RANGE, until a point lies at or below the map height, then halving that bracket and
 * snapping the result to the ground.
 */
using UnityEngine;

namespace meldefen.Regiments
{
    /// <summary> What lies under the mouse cursor. </summary>
    public class CursorData : MonoBehaviour
    {
        public const float MAX_RANGE = 5000, STEP = 2;

        static CursorData _active;
        public static CursorData active => SystemLocator.Get(ref _active);

        /// <summary> Where the main camera's ray through the mouse first meets the terrain. </summary>
        public Vector3 terrainPosition
        {
            get
            {
                Camera cam = Camera.main != null ? Camera.main : FindObjectOfType<Camera>();
                Ray ray = cam.ScreenPointToRay(Input.mousePosition);
                float near = 0;
                for (float far = STEP; far <= MAX_RANGE; near = far, far += STEP)
                {
                    if (HeightAbove(ray.GetPoint(far)) > 0) continue;
                    // Twenty halvings shrink the 2-metre bracket to about two micrometres; near
                    // stays above the ground, far at or below it.
                    for (int i = 0; i < 20; i++)
                    {
                        float mid = (near + far) * 0.5f;
                        if (HeightAbove(ray.GetPoint(mid)) > 0) near = mid; else far = mid;
                    }
                    return MapHeightQueries.GetGroundPosition(ray.GetPoint(far));
                }
                // With no crossing in range, the ground under the ray's farthest point is used.
                return MapHeightQueries.GetGroundPosition(ray.GetPoint(MAX_RANGE));
            }
        }

        static float HeightAbove(Vector3 p) => p.y - MapHeightQueries.GetHeightAt(p);
    }
}
