/*
 * When T goes down, teleports every entry in the active player's selection list to the terrain
 * point under the cursor.
 */
using meldefen.Regiments.Platoons;
using UnityEngine;

namespace meldefen.Regiments
{
    public
    class TEST_Teleport : MonoBehaviour
    {
        private void
        Update() {
            if (Input.GetKeyDown(KeyCode.T)) {
                foreach (var slp in GameQueries.activePlayer.selection.list) {
                    slp.Teleport(CursorData.active.terrainPosition);
                }
            }
        }
    }
}
