/*
 * MonoBehaviour whose Start and Update bodies are both empty.
 */
using UnityEngine;

namespace meldefen.Regiments.InstancedDrawers
{
    public class TEST_MenuGraphicsDrawing : MonoBehaviour
    {
        private void Start() {
            
        }

        private void Update() {
            
        }
    }
}
