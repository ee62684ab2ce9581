/*
 * Each frame moves go around the pivot, passing rotSpeed scaled by the frame time so the motion
 * rate does not depend on frame rate.
 */
using UnityEngine;

public class TEST_RotateAroundPivot : MonoBehaviour
{
    public float rotSpeed = 90f;
    public Transform pivot;
    public Transform go;

    void Update()
    {
        go.transform.position = WPUtils.RotatePointAroundPivot(go.transform.position, pivot.position, rotSpeed * Time.deltaTime);
    }
}
