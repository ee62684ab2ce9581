/*
 * Every gizmo redraw picks a new random point around the object, using radMin and radMax as the
 * radius range, and draws it.
 */
using UnityEngine;

public class TEST_Scatter : MonoBehaviour
{
    public float radMin = 10f;
    public float radMax = 100f;

    private void OnDrawGizmos()
    {
        Vector3 rnd = transform.position.RandomizeCircular(radMin, radMax);
        meldefen.Visualizer.primitives().Point(rnd, Color.green, 2f);
    }
}
