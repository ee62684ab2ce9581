using UnityEngine;

namespace meldefen
{
	/// <summary>
	/// Base of the game's scene scripts. When the scene is set up each one gets OnSceneSetUp, then
	/// OnScenePostSetUp; afterwards the central updater calls SceneUpdate every frame on those that
	/// are update receivers.
	/// </summary>
	public class SceneBehaviour : MonoBehaviour
	{
		/// <summary>
		/// Whether the central updater calls SceneUpdate on this behaviour.
		/// </summary>
		public virtual bool IS_UPDATE_RECEIVER => true;

		protected bool _isSetUpDone;

		private void Awake()
		{
			SceneBehaviourUpdater.active.Register(this);
		}

		protected virtual void OnDestroy()
		{
			SceneBehaviourUpdater.Unregister(this);
		}

		protected virtual void OnSceneSetUp()
		{
		}

		protected virtual void OnScenePostSetUp()
		{
		}

		protected virtual void SceneUpdate()
		{
		}

		internal void CallSceneSetUp() => OnSceneSetUp();

		internal void CallScenePostSetUp()
		{
			OnScenePostSetUp();
			_isSetUpDone = true;
		}

		internal void CallSceneUpdate() => SceneUpdate();

		internal bool isSetUpDone => _isSetUpDone;
	}
}
