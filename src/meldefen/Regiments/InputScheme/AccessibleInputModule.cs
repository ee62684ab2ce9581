using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace meldefen.Regiments.InputScheme
{
	/// <summary>The game's UI input module, beside the event system.</summary>
	public class AccessibleInputModule : MonoBehaviour
	{
		static AccessibleInputModule _active;

		public static AccessibleInputModule active
		{
			get
			{
				if (_active == null) _active = FindObjectOfType<AccessibleInputModule>();
				if (_active == null) _active = new GameObject("EventSystem", typeof(EventSystem)).AddComponent<AccessibleInputModule>();
				return _active;
			}
		}

		readonly List<RaycastResult> hits = new List<RaycastResult>();

		/// <summary>The mouse pointer's data, its current raycast the topmost UI hit (none while disabled).</summary>
		public PointerEventData GetPointerEventData()
		{
			var eventSystem = GetComponent<EventSystem>();
			if (eventSystem == null) eventSystem = EventSystem.current;

			var pointerData = new PointerEventData(eventSystem);
			pointerData.position = Input.mousePosition;

			hits.Clear();
			if (isActiveAndEnabled && eventSystem != null) eventSystem.RaycastAll(pointerData, hits);

			pointerData.pointerCurrentRaycast = hits.Find(h => h.gameObject != null);
			return pointerData;
		}
	}
}
