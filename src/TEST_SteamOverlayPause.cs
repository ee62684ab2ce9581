/*
 * Pressing K calls UserAction.RestoreInput.
 */
using meldefen.Regiments.UserActions;
using UnityEngine;

public class TEST_SteamOverlayPause : MonoBehaviour
{
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.K))
        {
            UserAction.RestoreInput();
        }
    }
}
