/*
 * Stores the part's rotations, then reapplies the stored local rotation with an extra turn of
 * rotationY degrees about the local Y axis, so GrabInitRot has to run before OnValChanged.
 */
using UnityEngine;

public class TEST_PartRotation : MonoBehaviour
{
    public Quaternion initLocalRot;
    public Quaternion initWorldRot;

    public float rotationY;

    void GrabInitRot()
    {
        initLocalRot = transform.localRotation;
        initWorldRot = transform.rotation;
    }

    private void OnValChanged()
    {
        transform.localRotation = initLocalRot * Quaternion.Euler(0, rotationY, 0);
    }
}
