/*
 * Drives a SpringSim and draws its current offset as a point beside this object, to check the gun
 * shake response to the inspector settings. The spring is built lazily from the restore and decay
 * fields on the first update. Each update, or gizmo draw, advances it by Time.deltaTime.
 */
using meldefen.Regiments.Units.Systems;

using UnityEngine;

namespace meldefen.Regiments
{
    public class TEST_GunShake : MonoBehaviour {
        public float shakePower = 10;
        public float shakeTransmissionTime = 0.05f;

        public float maxRestoreSpeed = 80;
        public float restoreDistDiv = 0.1f;
        public float decay = 40;

        SpringSim spring;

        void AddShake() {
            spring.AddShake( shakePower, shakeTransmissionTime );
        }

        /// <summary>
        /// Reset is also a Unity message, sent in the editor when the component is reset. OnEnable
        /// calls it too. It does nothing before the spring exists.
        /// </summary>
        void Reset() {
            if ( spring != null ) spring.Reset();
        }

        void OnEnable() {
            Reset();
        }

        void Update() {
            InnerUpdate();
        }

        void InnerUpdate() {
            // The spring reads maxRestoreSpeed, restoreDistDiv and decay only when it is built.
            // Later edits to these fields do not reach an existing spring.
            if ( spring == null ) spring = new SpringSim( maxRestoreSpeed, restoreDistDiv, decay );
            
            spring.Update( Time.deltaTime );
        }

        void OnDrawGizmos() {
            // The spring also advances while gizmos are drawn, so it keeps moving in the editor
            // outside play mode.
            InnerUpdate();
            Visualizer.primitives().Point( transform.position + spring.offset, Color.green, 1 );
        }

    }
}
