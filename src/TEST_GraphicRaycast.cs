/*
 * Each frame, reads the current pointer raycast from the active AccessibleInputModule and sets two
 * flags. isNonBlockTag is set when the hit object has the UI_DontBlock tag, and isOverUI is set
 * when the hit is on the UI layer without that tag.
 */
using UnityEngine;

using meldefen.Regiments.InputScheme;
using UnityEngine.EventSystems;

public class TEST_GraphicRaycast : MonoBehaviour
{
	public RaycastResult graphicRaycastHit;

	public bool isOverUI;

	public bool isNonBlockTag;

	void Update()
	{
		graphicRaycastHit = AccessibleInputModule.active
			.GetPointerEventData()
			.pointerCurrentRaycast;

		// The null check comes first because gameObject is null when the pointer hits nothing.
		isNonBlockTag = graphicRaycastHit.gameObject != null &&
			graphicRaycastHit.gameObject.CompareTag("UI_DontBlock");

		isOverUI = graphicRaycastHit.gameObject != null &&
			graphicRaycastHit.gameObject.layer == LayerMask.NameToLayer("UI") &&
			!isNonBlockTag;
	}
}
