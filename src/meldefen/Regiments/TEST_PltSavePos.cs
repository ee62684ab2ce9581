/*
 * Teleports the last spawned platoon to a point from RandomizeCircular(100) around its position,
 * logging the position before and after so the move can be confirmed.
 */
using meldefen.Regiments.Commanders;
using meldefen.Regiments.MissionScript;
using meldefen.Regiments.Navigation;
using meldefen.Regiments.Platoons;
using meldefen.Regiments.Zones;


using UnityEngine;


namespace meldefen.Regiments
{
    public class TEST_PltSavePos : MonoBehaviour {
        public SpawnPlatoonScriptEvent pltSpawner;        
          
        void TeleportAndRecord() {
            // This reads lastSpawnedInstance from the spawner, so a platoon must already have been
            // spawned.
            var plt = pltSpawner.lastSpawnedInstance;
            Debug.Log( $"Plt Pos Before:  {plt.position}" );
            plt.Teleport( plt.position.RandomizeCircular( 100 ) );
            Debug.Log( $"Plt Pos After:  {plt.position}" );
        }
    }
}
