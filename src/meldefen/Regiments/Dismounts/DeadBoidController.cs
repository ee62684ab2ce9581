using UnityEngine;

namespace meldefen.Regiments.Dismounts
{
    /// <summary> Holds the bodies of fallen soldiers. </summary>
    public class DeadBoidController : MonoBehaviour
    {
        static DeadBoidController _active;

        /// <summary> Lays a body, from the soldier's dead template, where the boid stands. </summary>
        public static void SpawnDeadBoid(BoidCore boid)
        {
            Transform holder = SystemLocator.Get(ref _active).transform;
            PoolsManager.Instantiate(boid.parameters.visualRig.deadTemplate, boid.transform.position, boid.transform.rotation, holder, false);
        }
    }
}
