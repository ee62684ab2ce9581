/*
 * Drives the loading progress display by hand. While isShown is set, the progress value from 0 to
 * 6 is pushed each frame. Hide returns the canvas to the MENU fade group.
 */
using System;
using UnityEngine;
using meldefen.Regiments.Menu.GUI.SkirmishMenu;

namespace meldefen.Regiments
{
    public class TEST_LoadingProgress : MonoBehaviour {
        public bool isShown;
        [Range(0,6)]public int progress;

        void Update() {
            // The progress is pushed every frame while shown, so changing it in the inspector
            // shows up at once.
            if ( isShown ) LoadProgressController.active.DisplayProgress( progress );
        }

        void Show() {
            LoadProgressController.active.Show( "TEST", "TEST" );
            isShown = true;
        }

        void Hide() {
            LoadProgressController.active.Hide();
            // Hiding also moves the fade-group transition to the MENU canvas.
            FadeGroupTransitionManager.active.TransitionTo( FadeGroupMarkerManager.GetFadeGroup( eCanvasMarkers.MENU ) );
            isShown = false;
        }
    }
}
