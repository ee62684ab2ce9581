/*
 * Logs a message whenever the object's parent changes, in edit mode as well as play mode.
 */
using UnityEngine;
using UnityEditor;
using System.Diagnostics;

[ExecuteAlways]
public class TEST_ReparentCallback : MonoBehaviour
{
    void OnTransformParentChanged()
    {
        UnityEngine.Debug.Log("ParentChanged");
    }
}
