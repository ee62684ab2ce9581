/*
 * Compares reading world matrices from real transforms with a custom skeleton representation. Init
 * clears existing children and builds one skeleton from the prefab's hierarchy. For each entity it
 * then instantiates the prefab, storing its transforms and a copy of the skeleton list. Run calls
 * Init and then times the matrix reads over every stored transform.
 */
using System.Collections.Generic;
using System.Linq;
using Unity.Mathematics;
using UnityEngine;

public class TEST_TransformVsCustom : MonoBehaviour
{
    public GameObject prefab;
    public int entities = 500;

    List<List<Transform>> transforms;
    List<List<UnitSkeletonPart>> skeletons;

    void Init()
    {
        transforms = new List<List<Transform>>();
        skeletons = new List<List<UnitSkeletonPart>>();

        // Removes earlier instances so repeated runs don't pile up entities.
        transform.ClearChildrenImmediate();

        List<UnitSkeletonPart> skeleton = MakeSkeleton();

        for (int i = 0; i < entities; i++)
        {
            GameObject go = WPUtils.Instantiate(prefab, transform, false);
            transforms.Add(go.transform.GetAllChildren());
            // ToList copies the list only; every entity shares the same part objects.
            skeletons.Add(skeleton.ToList());
        }
    }

    List<UnitSkeletonPart> MakeSkeleton()
    {
        List<UnitSkeletonPart> parts = new List<UnitSkeletonPart>();
        // A root part at the origin with no parent; the prefab's root transform becomes its child.
        UnitSkeletonPart zero = new UnitSkeletonPart();
        parts.Add(zero);

        ParseTransform(prefab.transform, zero, parts);

        return parts;
    }

    /// <summary>
    /// Depth-first: each transform is added before its children. Example: a prefab with a root and
    /// two children gives parts zero, root, first child, second child.
    /// </summary>
    void ParseTransform(Transform transform, UnitSkeletonPart parentPart, List<UnitSkeletonPart> partsList)
    {
        UnitSkeletonPart skeletonPart = new UnitSkeletonPart(transform, parentPart);
        partsList.Add(skeletonPart);

        List<Transform> immediateChildren = transform.GetImmediateChildren();

        foreach (var child in immediateChildren)
            ParseTransform(child, skeletonPart, partsList);

    }

    void Run()
    {
        Init();

        DebugStopwatch watch = new DebugStopwatch("", DebugStopwatch.StopwatchMode.ManualOnly);

        // Ten per entity is only the starting capacity; the lists grow if there are more
        // transforms.
        List<Matrix4x4> matrices1 = new List<Matrix4x4>(entities * 10);
        List<Matrix4x4> matrices2 = new List<Matrix4x4>(entities * 10);

        watch.StartMeasure("Transforms");

        for (int i = 0; i < transforms.Count; i++)
        {
            for (int j = 0; j < transforms[i].Count; j++)
            {
                matrices1.Add(transforms[i][j].localToWorldMatrix);
            }
        }

        watch.StopAndReport();

        watch.StartMeasure("Skeletons");

        watch.StopAndReport();
    }

    /// <summary>
    /// A part holding local position and rotation plus a reference to its parent part; inside this
    /// class the name UnitSkeletonPart refers to this nested type.
    /// </summary>
    public class UnitSkeletonPart
    {
        public float3 localPos;
        public quaternion localRot;

        public UnitSkeletonPart parent;
        public bool hasParent;

        /// <summary>
        /// Leaves parent null and hasParent false.
        /// </summary>
        public UnitSkeletonPart()
        {
            localPos = Vector3.zero;
            localRot = quaternion.identity;
        }

        public UnitSkeletonPart(Transform transform, UnitSkeletonPart parent = null)
        {
            localPos = transform.localPosition;
            localRot = transform.localRotation;

            this.parent = parent;
            this.hasParent = parent != null;
        }
    }

}
