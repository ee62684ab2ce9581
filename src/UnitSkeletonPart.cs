/*
 * A skeleton part that refers to its parent by index in a list, with NoParent marking a part that
 * has none.
 */
using Unity.Mathematics;
using UnityEngine;

public struct UnitSkeletonPart
{
    public float3 localPos;
    public quaternion localRot;
    
    public int parentPartID;
    public const int NoParent = -1;

    /// <summary>
    /// Zero leaves parentPartID at its default of 0, not NoParent.
    /// </summary>
    public static UnitSkeletonPart Zero()
    {
        return new UnitSkeletonPart()
        {
            localPos = Vector3.zero,
            localRot = Quaternion.identity,
        };
    }

    public UnitSkeletonPart(Transform transform, int parentID = -1)
    {
        localPos = transform.localPosition;
        localRot = transform.localRotation;

        this.parentPartID = parentID;
    }
}
