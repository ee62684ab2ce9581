// Part of the stand-in for the Unity engine: immediate-mode GUI and trails (each GUI call prints one line).
namespace UnityEngine
{
	public enum ScaleMode { StretchToFill }

	public static class GUI
	{
		static string RectText(Rect r) => $"({r.x}, {r.y}, {r.width}, {r.height})";

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill, bool alphaBlend = true, float imageAspect = 0)
			=> Screenout.Line($"GUI.DrawTexture {RectText(position)} {Screenout.NameOf(image)} {scaleMode}");

		public static void Label(Rect position, string text) => Screenout.Line($"GUI.Label {RectText(position)} {text}");
		public static void Box(Rect position, string text) => Screenout.Line($"GUI.Box {RectText(position)} {text}");
	}

	/// <summary>Holds its colours; the stand-in keeps no trail points (nothing is drawn).</summary>
	public class TrailRenderer : Renderer
	{
		public Color startColor = Color.white, endColor = Color.white;
	}
}
