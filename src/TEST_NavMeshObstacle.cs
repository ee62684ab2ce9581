/*
 * Draws a green gizmo box of the configured size at the object's position; Update does nothing.
 */
using UnityEngine;

public class TEST_NavMeshObstacle : MonoBehaviour
{
    public Vector3 size = new Vector3(50, 50, 50);
    public int navTag = 9;

    void Update()
    {
    }

    private void OnDrawGizmos()
    {
        meldefen.Visualizer.primitives().Box(transform.position, size, Color.green);
    }
}
