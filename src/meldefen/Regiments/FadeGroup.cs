using UnityEngine;

namespace meldefen.Regiments
{
	/// <summary>
	/// A part of the UI (a canvas) that fades in and out as a whole; its children are shown
	/// while it is not fully faded out.
	/// </summary>
	public class FadeGroup : MonoBehaviour
	{
		public eCanvasMarkers marker;

		[Range(0, 1)] public float alpha = 1f;

		float targetAlpha = 1f;
		float fadeSpeed;

		public bool isShown => targetAlpha > 0f;

		/// <summary>
		/// Fades to alpha 1 (shown) or 0 (hidden) over duration seconds.
		/// </summary>
		public void FadeTo(bool show, float duration)
		{
			targetAlpha = show ? 1f : 0f;
			fadeSpeed = duration > 0f ? 1f / duration : float.MaxValue;
			if (show) ShowChildren(true);
		}

		void Awake()
		{
			targetAlpha = alpha;
			ShowChildren(alpha > 0f);
		}

		void Update()
		{
			if (alpha == targetAlpha) return;

			alpha = Mathf.MoveTowards(alpha, targetAlpha, fadeSpeed * Time.unscaledDeltaTime);
			if (alpha == 0f) ShowChildren(false);
		}

		void ShowChildren(bool show)
		{
			foreach (Transform child in transform) child.gameObject.SetActive(show);
		}
	}
}
