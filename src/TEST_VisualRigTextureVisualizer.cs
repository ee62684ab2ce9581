/*
 * Draws one of three texture copies on screen with immediate-mode GUI, chosen by mode.
 */
using meldefen.Regiments.Units.Rigging;
using UnityEditor;
using UnityEngine;

public class TEST_VisualRigTextureVisualizer : MonoBehaviour
{
    public UnitLandMPSVisualRig visRig;
    public Texture2D albedoCopy;
    public Texture2D normCopy;
    public Texture2D maskCopy;

    public enum eMode
    {
        Albedo,
        Norm,
        Mask
    }

    public eMode mode;

    private void Prepare()
    {
    }

    private void OnGUI()
    {
        // Returns when no albedo copy is set, whatever the mode.
        if (albedoCopy == null)
        {
            return;
        }

        Texture2D tex = null;

        if (mode == eMode.Albedo)
        {
            tex = albedoCopy;
        }
        else if (mode == eMode.Norm)
        {
            tex = normCopy;
        }
        else
        {
            tex = maskCopy;
        }

        var w = Screen.width / 2;
        var h = Screen.height / 2;

        var targSize = 512;
        // Integer math: on a 1920 by 1080 screen the rect starts at (704, 284) and is 1024 wide
        // and 512 tall.
        GUI.DrawTexture(new Rect(w - targSize / 2, h - targSize / 2, targSize * 2, targSize), tex, ScaleMode.StretchToFill, false);
    }
}
