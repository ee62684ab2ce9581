/*
 * On Start, sends the same map load request three times in a row to the active
 * MapLoadingController, each with the assigned descriptor, parameters and setup.
 */
using UnityEngine;
using meldefen.Regiments.SceneManagement;
using meldefen.Regiments.GameModes;

public class TEST_DoubleMapLoad : MonoBehaviour
{
	public MapDescriptor mapDescriptor;
	public DevGameModeParameters gmParameters;

	public DevGameModeSetup gmSetup;

	private void Start()
	{
		Load();
		Load();
		Load();
	}

	public void Load()
	{
		MapLoadingController.active.LoadMap(mapDescriptor, gmParameters, gmSetup);
	}
}
