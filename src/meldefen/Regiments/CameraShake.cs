using System.Collections.Generic;
using UnityEngine;

namespace meldefen.Regiments
{
	/// <summary>
	/// Shakes the main camera: the nearer the event the stronger, none past its radius, fading out over its duration.
	/// </summary>
	public class CameraShake : MonoBehaviour
	{
		static CameraShake _active;

		public static CameraShake active => SystemLocator.Get(ref _active);

		/// <summary>Metres of shake per unit of value.</summary>
		public float valueToMeters = 0.01f;

		struct ShakeEvent
		{
			public float amplitude;
			public float start;
			public float duration;
		}

		readonly List<ShakeEvent> events = new List<ShakeEvent>();

		Transform shaken;
		Vector3 applied;

		public void AddShakeEvent(Vector3 position, float value, float radius, float duration)
		{
			var cam = CameraMarkerManager.GetCamera(eCameraMarkers.MAIN);
			if (cam == null || radius <= 0f || duration <= 0f) return;

			var dist = Vector3.Distance(cam.transform.position - applied, position);
			var falloff = 1f - dist / radius;
			if (falloff <= 0f) return;

			events.Add(new ShakeEvent { amplitude = value * valueToMeters * falloff, start = Time.time, duration = duration });
		}

		void LateUpdate()
		{
			var amplitude = 0f;
			for (int ii = events.Count - 1; ii >= 0; ii--)
			{
				var t = (Time.time - events[ii].start) / events[ii].duration;
				if (t >= 1f) events.RemoveAt(ii);
				else amplitude += events[ii].amplitude * (1f - t);
			}

			// Take back last frame's offset, then put this frame's on.
			if (shaken != null) shaken.position -= applied;
			applied = Vector3.zero;

			var cam = CameraMarkerManager.GetCamera(eCameraMarkers.MAIN);
			shaken = cam != null ? cam.transform : null;
			if (shaken == null || amplitude <= 0f) return;

			applied = Random.insideUnitSphere * amplitude;
			shaken.position += applied;
		}
	}
}
