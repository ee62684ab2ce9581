using System;
using System.Collections;
using meldefen.Regiments.GameModes;
using UnityEngine;

namespace meldefen.Regiments.SceneManagement
{
	/// <summary>
	/// Loads a map with its game mode and raises the scene events as the load goes on: unloading
	/// and unloaded for the scene that was set up before, then loading, activated, set up.
	/// </summary>
	public class MapLoadingController : MonoBehaviour
	{
		private static MapLoadingController _active;

		public static MapLoadingController active => SystemLocator.Get(ref _active);

		public static event Action SceneLoading;
		public static event Action SceneActivated;
		public static event Action SceneSetUp;
		public static event Action SceneUnloading;
		public static event Action SceneUnloaded;

		private static event Action sceneSetUpOrLater;

		/// <summary>
		/// Raised with SceneSetUp; a handler added once the scene is set up is called at once.
		/// </summary>
		public static event Action SceneSetUpOrLater
		{
			add
			{
				sceneSetUpOrLater += value;
				if (!isLoading && SceneBehaviourUpdater.isSetUp) value();
			}
			remove { sceneSetUpOrLater -= value; }
		}

		/// <summary>
		/// Whether a map load is under way.
		/// </summary>
		public static bool isLoading => _active != null && _active.loading;

		private bool loading;
		private MapDescriptor loadedMap;
		private DevGameModeParameters gameModeParameters;
		private DevGameModeSetup gameModeSetup;

		/// <summary>
		/// Starts loading the map. A load asked for while another one runs is refused with a warning.
		/// </summary>
		public void LoadMap(MapDescriptor map, DevGameModeParameters gmParameters, DevGameModeSetup gmSetup)
		{
			if (loading)
			{
				Debug.LogWarning("MapLoadingController: a map is already loading, load of " + (map != null ? map.name : "null") + " refused");
				return;
			}
			loading = true;
			StartCoroutine(Load(map, gmParameters, gmSetup));
		}

		private IEnumerator Load(MapDescriptor map, DevGameModeParameters gmParameters, DevGameModeSetup gmSetup)
		{
			var updater = SceneBehaviourUpdater.active;
			if (updater.sceneSetUp)
			{
				SceneUnloading?.Invoke();
				updater.TearDownScene();
				yield return null;
				SceneUnloaded?.Invoke();
			}

			SceneLoading?.Invoke();
			yield return null;
			loadedMap = map;
			gameModeParameters = gmParameters;
			gameModeSetup = gmSetup;
			SceneActivated?.Invoke();
			yield return null;

			updater.SetUpScene();
			loading = false;
			Debug.Log("MapLoadingController: map " + (map != null ? map.name : "null") + " loaded");
			SceneSetUp?.Invoke();
			sceneSetUpOrLater?.Invoke();
		}
	}
}
