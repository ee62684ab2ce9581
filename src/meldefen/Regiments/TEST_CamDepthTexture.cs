/*
 * Reads the Camera on this object once at Start and sets its depth texture mode to Depth, so that
 * shaders can sample scene depth.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace meldefen.Regiments
{
    // Makes the camera generate a depth texture
    public class TEST_CamDepthTexture : MonoBehaviour
    {
        private Camera cam;

        private void Start()
        {
            cam = GetComponent<Camera>();
            cam.depthTextureMode = DepthTextureMode.Depth;
        }
    }
}
