/*
 * Start creates count child objects under this one, each with a single TEST_SceneUpdater
 * component.
 */
using UnityEngine;

public class TEST_SceneUpdaterPopulator : MonoBehaviour
{
    public int count = 20000;

    private void Start()
    {
        for (int i = 0; i < count; i++)
        {
            var go = new GameObject("go " + i);
            go.transform.SetParent(transform);

            var comp = go.AddComponent<TEST_SceneUpdater>();
        }
    }
}
