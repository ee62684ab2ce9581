/*
 * Instantiates psysPrefab as a child and takes its BatchedParticleEmitter component. It then loops
 * forever over the flat node list of a RegularGrid centred on the origin, emitting one burst per
 * node every 0.1 seconds after an initial wait of repeat seconds. Start must fill bpe and
 * positions before the coroutine reads them. Emit positions are grid offsets added to this
 * object's current position, so moving the object moves later bursts.
 */
using meldefen;
using meldefen.Mapping;
using meldefen.Regiments;
using meldefen.Regiments.GFX;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace meldefen.Regiments.GFX
{
    public
    class TEST_BatchedParticleEmitter : MonoBehaviour
    {
        public GameObject psysPrefab;
        public float repeat = 5f;

        private BatchedParticleEmitter bpe;
        private List<Vector3> positions;

        private void Start() {
            var obj = Instantiate(psysPrefab);
            obj.transform.SetParent(this.transform);

            bpe = obj.GetComponent<BatchedParticleEmitter>();
            positions = new RegularGrid(Vector3.zero, 100f, 10, 10).GetNodesFlat();

            StartCoroutine(PlayCoroutine());
        }

        private IEnumerator
        PlayCoroutine() {
            yield return new WaitForSeconds(repeat);
            while (true) {
                for (int ii = 0; ii < positions.Count; ii++) {
                    // The yaw grows by 15 degrees per node and wraps at 360 using integer math, so
                    // node 24 is back at 0 and node 25 is at 15.
                    bpe.Emit(this.transform.position + positions[ii],
                             Quaternion.Euler(0f, ii * 15 % 360, 0f), 1.0f);
                    yield return new WaitForSeconds(0.1f);
                }
            }
        }
    }
}
