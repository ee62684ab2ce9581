// Part of the stand-in for the Unity engine: the UI event system's pointer data and raycasts (the raycasters in the scene do the hit-testing).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public struct RaycastResult
	{
		public GameObject gameObject { get; set; }
		public BaseRaycaster module;
		public float distance;
	}

	public class PointerEventData
	{
		public PointerEventData(EventSystem eventSystem) { }
		public Vector2 position;
		public RaycastResult pointerCurrentRaycast;
	}

	/// <summary>The scene's event system; current is the last one enabled.</summary>
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; set; }
		protected virtual void OnEnable() => current = this;
		protected virtual void OnDisable() { if (current == this) current = null; }

		/// <summary>Asks every active raycaster in the scene; the hits come nearest first.</summary>
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			foreach (var r in FindObjectsOfType<BaseRaycaster>()) if (r.isActiveAndEnabled) r.Raycast(eventData, raycastResults);
			raycastResults.Sort((a, b) => a.distance.CompareTo(b.distance));
		}
	}

	/// <summary>Finds what lies under a pointer (Unity's GraphicRaycaster and PhysicsRaycaster are such).</summary>
	public abstract class BaseRaycaster : MonoBehaviour
	{
		public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);
	}
}
