/*
 * Spawns full copies of psysPrefab instead of emitting through a shared emitter. It starts once
 * scene setup runs, waits repeat seconds, then loops forever over the RegularGrid nodes, placing
 * one instance every 0.1 seconds. Each copy is parented under this object at the node offset from
 * its current position.
 */
using meldefen;
using meldefen.Mapping;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace meldefen.Regiments.GFX
{
    public
    class TEST_BatchedParticlesSpawn : SceneBehaviour
    {
        public GameObject psysPrefab;
        public float repeat = 5f;

        private List<Vector3> positions;

        protected override void OnSceneSetUp() {
            base.OnSceneSetUp();

            // A missing prefab ends setup here, so the coroutine never starts and positions stays
            // null.
            if (psysPrefab == null) return;

            positions = new RegularGrid(Vector3.zero, 100f, 10, 10).GetNodesFlat();

            StartCoroutine(PlayCoroutine());
        }

        private IEnumerator
        PlayCoroutine() {
            yield return new WaitForSeconds(repeat);
            while (true) {
                for (int ii = 0; ii < positions.Count; ii++) {

                    Vector3 pos = this.transform.position + positions[ii];
                    // Integer modulo wraps the rotation every 24 nodes; for example, node 25 gets
                    // a 15 degree yaw.
                    Quaternion quat = Quaternion.Euler(0f, ii * 15 % 360, 0f);

                    psysPrefab.Instantiate(pos: pos,
                                           quat: quat,
                                           parent: this.transform);
                    yield return new WaitForSeconds(0.1f);
                }
            }
        }
    }
}
