/*
 * Draws green lines over the play bounds every step units along X and Z, starting from the corner
 * at the negative extents around the world origin. Example: a width of 250 with step 40 gives
 * seven lines at offsets 0 to 240, each running the full depth.
 */
using System;
using UnityEngine;

namespace meldefen
{
    public class TEST_CellSizeVisualizer : MonoBehaviour
    {
        [Range(10, 60)]
        public float step = 40f;

        private void OnDrawGizmos()
        {
            Bounds playableArea = MapInfo.active.playBounds;
            int widthSteps = Mathf.CeilToInt(playableArea.size.x / step);
            int depthSteps = Mathf.CeilToInt(playableArea.size.z / step);

            Vector3 startNode = new Vector3(-playableArea.extents.x, 0, -playableArea.extents.z);

            for (int i = 0; i < widthSteps; i++)
            {
                float offset = i * step;
                Visualizer.primitives().Ray(startNode + Vector3.right * offset, Vector3.forward * playableArea.size.z, Color.green);
            }

            for (int i = 0; i < depthSteps; i++)
            {
                float offset = i * step;
                Visualizer.primitives().Ray(startNode + Vector3.forward * offset, Vector3.right * playableArea.size.x, Color.green);
            }
        }
    }
}
