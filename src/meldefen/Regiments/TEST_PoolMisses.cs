/*
 * At scene setup, instantiates 100 copies of the prefab through PoolsManager at this object's
 * position and rotation, parented under it, to exercise pool behaviour under repeated requests.
 */
using UnityEngine;

namespace meldefen.Regiments
{
    public class TEST_PoolMisses : SceneBehaviour {
        public GameObject prefab;

        protected override void OnSceneSetUp() {
            base.OnSceneSetUp();

            for ( int i = 0; i < 100; i++ ) {
                PoolsManager.Instantiate( prefab, transform.position, transform.rotation, this.transform, true );
            }
        }
    }
}
