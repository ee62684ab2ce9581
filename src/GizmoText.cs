using UnityEditor;
using UnityEngine;

/// <summary>
/// Text labels in the scene view.
/// </summary>
public static class GizmoText
{
	/// <summary>
	/// Draws text at worldTransform; offsetPerc raises the label by that many pixels.
	/// </summary>
	public static void DrawText(string text, Vector3 worldTransform, Color color, int size = 12, float offsetPerc = 0f)
	{
		var style = new GUIStyle();
		style.fontSize = size;
		style.normal.textColor = color;
		style.alignment = TextAnchor.MiddleCenter;
		style.contentOffset = new Vector2(0f, -offsetPerc);
		Handles.Label(worldTransform, text, style);
	}
}
