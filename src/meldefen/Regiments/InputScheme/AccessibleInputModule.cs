using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace meldefen.Regiments.InputScheme
{
	/// <summary>
	/// The game's UI input module: it tells what UI element the mouse pointer is over.
	/// </summary>
	public class AccessibleInputModule : MonoBehaviour
	{
		static AccessibleInputModule _active;

		public static AccessibleInputModule active
		{
			get
			{
				if (_active == null) _active = FindObjectOfType<AccessibleInputModule>();
				if (_active == null) _active = new GameObject("AccessibleInputModule").AddComponent<AccessibleInputModule>();
				return _active;
			}
		}

		PointerEventData pointerData;
		int pointerFrame = -1;
		readonly List<RaycastResult> hits = new List<RaycastResult>();

		/// <summary>
		/// The mouse pointer's data for this frame, its current raycast being the topmost UI hit
		/// (none while the module is disabled, as when input is paused).
		/// </summary>
		public PointerEventData GetPointerEventData()
		{
			if (pointerData != null && pointerFrame == Time.frameCount) return pointerData;

			pointerFrame = Time.frameCount;
			pointerData = new PointerEventData(EventSystem.current);
			pointerData.position = Input.mousePosition;

			hits.Clear();
			if (enabled && gameObject.activeInHierarchy && EventSystem.current != null) EventSystem.current.RaycastAll(pointerData, hits);

			pointerData.pointerCurrentRaycast = hits.Find(h => h.gameObject != null);
			return pointerData;
		}
	}
}
