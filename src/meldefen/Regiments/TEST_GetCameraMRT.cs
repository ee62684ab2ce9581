/*
 * Copies the camera's rendered image into a screen-sized render texture after each render, passing
 * it through blitMat, and shows it on screen as a debug overlay. Two ARGB32 textures with 24-bit
 * depth are created in Start and released in OnDestroy.
 */
using UnityEngine;

namespace meldefen.Regiments {
public class TEST_GetCameraMRT : MonoBehaviour {
    public Camera cam;
    public Material blitMat;

    public bool debugDraw = true;

    public RenderTexture rt0;
    public RenderTexture rt;

    void Start() {
        rt = new RenderTexture(Screen.width, Screen.height, 24, RenderTextureFormat.ARGB32);
        rt.Create();
        
        rt0 = new RenderTexture(Screen.width, Screen.height, 24, RenderTextureFormat.ARGB32);
        rt0.Create();
    }

    void OnDestroy() {
        if ( rt != null ) rt.Release();
        if ( rt0 != null ) rt0.Release();
    }

    /// <summary>
    /// Unity calls OnPostRender only when this component sits on a GameObject with a Camera, under
    /// the built-in render pipeline.
    /// </summary>
    void OnPostRender() {
        Graphics.Blit(cam.activeTexture, rt, blitMat);
    }

    protected virtual void OnGUI() {
        if ( !debugDraw ) return;
        
        int sx = Screen.width / 2;
        int sy = Screen.height / 2;
        int s = 512;
        UnityEngine.GUI.DrawTexture( new Rect( sx - s/2, sy - s/2, s*2, s), rt, ScaleMode.StretchToFill, false  );
    }
}
}
