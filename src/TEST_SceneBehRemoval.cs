/*
 * Creates many child objects in Start, each carrying seven TEST_SceneUpdater components; Test
 * destroys one of them chosen at random.
 */
using UnityEngine;

public class TEST_SceneBehRemoval : MonoBehaviour
{
    public int count = 3000;
    private GameObject[] gos;

    private void Start()
    {
        gos = new GameObject[count];

        for(int i = 0; i < count; i++)
        {
            var go = new GameObject("go_" + i);
            go.transform.SetParent(transform);

            var sceneBeh = go.AddComponent<TEST_SceneUpdater>();
            sceneBeh = go.AddComponent<TEST_SceneUpdater>();
            sceneBeh = go.AddComponent<TEST_SceneUpdater>();
            sceneBeh = go.AddComponent<TEST_SceneUpdater>();
            sceneBeh = go.AddComponent<TEST_SceneUpdater>();
            sceneBeh = go.AddComponent<TEST_SceneUpdater>();
            sceneBeh = go.AddComponent<TEST_SceneUpdater>();

            gos[i] = go;
        }
    }

    private void Test()
    {
        // The integer upper bound is exclusive, so every index fits the array.
        var index = UnityEngine.Random.Range(0, gos.Length);

        // A destroyed object compares equal to null, so picking it again does nothing.
        if (gos[index] != null)
            GameObject.Destroy(gos[index]);
    }
}
