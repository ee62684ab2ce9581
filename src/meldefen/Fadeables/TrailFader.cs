using UnityEngine;

namespace meldefen.Fadeables
{
	/// <summary>
	/// Fades a trail in and out through the alpha of its colours.
	/// </summary>
	public class TrailFader : MonoBehaviour
	{
		public TrailRenderer trailR;

		/// <summary>
		/// How far faded in: 0 is invisible, 1 the trail's own colours.
		/// </summary>
		[Range(0, 1)] public float fadeT;

		public float targetT;

		float speed;
		Color startColor;
		Color endColor;
		bool hasColors;

		public void FadeIn(float duration)
		{
			FadeTo(1f, duration);
		}

		public void FadeOut(float duration)
		{
			FadeTo(0f, duration);
		}

		void FadeTo(float target, float duration)
		{
			targetT = target;
			speed = duration > 0f ? 1f / duration : float.MaxValue;
		}

		void Awake()
		{
			if (trailR == null) trailR = GetComponent<TrailRenderer>();
		}

		void Update()
		{
			if (trailR == null) return;
			if (!hasColors)
			{
				startColor = trailR.startColor;
				endColor = trailR.endColor;
				hasColors = true;
			}

			fadeT = Mathf.MoveTowards(fadeT, targetT, speed * Time.deltaTime);
			trailR.startColor = startColor._SwitchAlpha(startColor.a * fadeT);
			trailR.endColor = endColor._SwitchAlpha(endColor.a * fadeT);
		}
	}
}
