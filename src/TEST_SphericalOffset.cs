/*
 * Advances an offset object each frame and moves follower to this object's position plus the
 * current offset.
 */
using UnityEngine;
using meldefen;
using meldefen.Regiments;

public class TEST_SphericalOffset : MonoBehaviour
{
    public float maxOffset = 10;
    public float followSpeed = 1;
    public float avgPeriod = 4;
    public GameObject follower;

    private HeloSphericalOffset offset;

    /// <summary>
    /// Rebuilds the offset whenever inspector values change, so new settings take effect at once.
    /// </summary>
    void OnValidate()
    {
        offset = new HeloSphericalOffset(maxOffset, followSpeed, avgPeriod);
    }

    // Update is called once per frame
    private void Update()
    {
        if (offset == null)
            offset = new HeloSphericalOffset(maxOffset, followSpeed, avgPeriod);

        offset.Update(Time.deltaTime);
        follower.transform.position = transform.position + offset.offset;
    }

    private void OnDrawGizmos()
    {
        // Calling Update here also advances the offset on every gizmo draw, including in edit
        // mode.
        Update();
        Visualizer.primitives().Point(transform.position + offset.offset, Color.green, 2f);
    }
}
