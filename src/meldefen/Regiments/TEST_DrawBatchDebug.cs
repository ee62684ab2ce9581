/*
 * Keeps instanceCount copies of a prefab as children of this object. Each scene update creates
 * only the shortfall and toggles activity so that exactly instanceCount copies are active. New
 * copies are spaced 15 units apart along X with random rotations. Pressing B restarts a coroutine
 * with drochChangeCount.
 */
using System.Collections.Generic;
using UnityEngine;
using meldefen.Regiments.InstancedDrawers;
using UnityEngine.Jobs;
using Unity.Jobs;
using Unity.Collections;
using rnd = UnityEngine.Random;
using Unity.Mathematics;
using Unity.Burst;
using Buffer = UnityEngine.ComputeBuffer;
using meldefen;
using System;

namespace meldefen.Regiments
{
    public class TEST_DrawBatchDebug : SceneBehaviour
    {
        public GameObject prefab;
        [Range(0, 100)] public int instanceCount = 20;
        public int drochChangeCount = 4;
        public int secondWaitFrameCount = 16;

        private List<GameObject> instances;

        protected override void OnSceneSetUp()
        {
            base.OnSceneSetUp();

            instances = new List<GameObject>();
        }

        protected override void SceneUpdate()
        {
            // Only missing copies are created, so lowering the count never destroys any. With 5
            // existing copies and a target of 8, three are added.
            int dif = Mathf.Max(0, instanceCount - instances.Count);
            int iif = instances.Count;

            for (int ii = 0; ii < dif; ii++)
            {
                GameObject ins = prefab.Instantiate(transform);
                ins.name += "_" + ii;
                // Offsetting by the existing count keeps new copies after old ones; with 5
                // existing, the first new copy sits 75 units along X.
                ins.transform.position = transform.position + new Vector3((iif + ii) * 15f, 0f, 0f);
                ins.transform.rotation = rnd.rotation;
                instances.Add(ins);
            }

            for (int ii = 0; ii < instances.Count; ii++)
            {
                // Copies beyond the target are hidden rather than destroyed, so raising the count
                // again reuses them.
                instances[ii].SetActive(ii < instanceCount);
            }

            if (Input.GetKeyDown(KeyCode.B))
            {
                DoDroch();
            }
        }

        private void DoDroch()
        {
            // Stopping all coroutines first leaves at most one run active.
            StopAllCoroutines();
            StartCoroutine(AutoDroch(drochChangeCount));
        }

        private System.Collections.IEnumerator AutoDroch(int changeCount)
        {
            yield break;
        }

        private string GetString(Matrix4x4 trs)
        {
            Vector3 pos = trs._T();
            Quaternion rot = trs._R();

            // The format gives at least one integer digit and one decimal, so 3.14 becomes 3.1.
            string ps = pos.x.ToString("##0.0");

            return ps;
        }
    }
}
