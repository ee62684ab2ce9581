using System.Collections.Generic;
using meldefen.Regiments.SceneManagement;
using UnityEngine;

namespace meldefen
{
	/// <summary>
	/// The one central updater of the scene's SceneBehaviours: sets them up when the scene is set
	/// up and calls SceneUpdate on the update receivers each frame.
	/// </summary>
	public class SceneBehaviourUpdater : MonoBehaviour
	{
		private static SceneBehaviourUpdater _active;

		public static SceneBehaviourUpdater active => SystemLocator.Get(ref _active);

		private readonly List<SceneBehaviour> behaviours = new List<SceneBehaviour>();
		private bool isSceneSetUp;

		public bool sceneSetUp => isSceneSetUp;
		public int count => behaviours.Count;

		/// <summary>
		/// Whether the scene is set up, read without creating the updater.
		/// </summary>
		public static bool isSetUp => (_active != null ? _active : FindObjectOfType<SceneBehaviourUpdater>())?.isSceneSetUp == true;

		/// <summary>
		/// A behaviour that comes after the scene's set-up is set up at once.
		/// </summary>
		public void Register(SceneBehaviour beh)
		{
			behaviours.Add(beh);
			if (isSceneSetUp)
			{
				beh.CallSceneSetUp();
				beh.CallScenePostSetUp();
			}
		}

		public static void Unregister(SceneBehaviour beh)
		{
			if (_active != null) _active.behaviours.Remove(beh);
		}

		private void Start()
		{
			// Without a map load under way the open scene is the game's scene: set it up at once.
			if (!MapLoadingController.isLoading) SetUpScene();
		}

		/// <summary>
		/// OnSceneSetUp on every behaviour, then OnScenePostSetUp on every behaviour.
		/// </summary>
		public void SetUpScene()
		{
			isSceneSetUp = true;
			var toSetUp = behaviours.ToArray();
			foreach (SceneBehaviour beh in toSetUp)
				if (beh != null && !beh.isSetUpDone) beh.CallSceneSetUp();
			foreach (SceneBehaviour beh in toSetUp)
				if (beh != null && !beh.isSetUpDone) beh.CallScenePostSetUp();
		}

		public void TearDownScene()
		{
			isSceneSetUp = false;
		}

		private void Update()
		{
			if (!isSceneSetUp) return;
			var toUpdate = behaviours.ToArray();
			for (int i = 0; i < toUpdate.Length; i++)
			{
				SceneBehaviour beh = toUpdate[i];
				if (beh != null && beh.IS_UPDATE_RECEIVER && beh.isActiveAndEnabled) beh.CallSceneUpdate();
			}
		}
	}
}
