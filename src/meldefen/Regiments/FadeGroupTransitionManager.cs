using UnityEngine;

namespace meldefen.Regiments
{
	/// <summary>
	/// Switches the UI from one fade group to another: the others fade out as it fades in.
	/// </summary>
	public class FadeGroupTransitionManager : MonoBehaviour
	{
		static FadeGroupTransitionManager _active;

		public static FadeGroupTransitionManager active => SystemLocator.Get(ref _active);

		public float transitionTime = 0.3f;

		public void TransitionTo(FadeGroup group)
		{
			if (group == null) return;

			foreach (var other in FindObjectsOfType<FadeGroup>())
			{
				if (other != group && other.isShown) other.FadeTo(false, transitionTime);
			}
			group.FadeTo(true, transitionTime);
		}
	}
}
