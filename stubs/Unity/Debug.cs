// Part of the stand-in for the Unity engine: the console (Debug) and the scene view's drawing (Gizmos, Handles).
// Nothing is drawn: each call prints one line to standard output (LogException adds the stack trace).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static string Text(object message) => message == null ? "Null" : message.ToString();
		public static void Log(object message) => Screenout.Line(Text(message));
		public static void LogWarning(object message) => Screenout.Line("Warning: " + Text(message));
		public static void LogException(Exception e) => Screenout.Line(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
	}

	/// <summary>Gizmos in world space: the points printed have Gizmos.matrix applied.</summary>
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		internal static void ResetState()
		{
			color = Color.white;
			matrix = Matrix4x4.identity;
		}

		static Vector3 World(Vector3 p) => matrix.MultiplyPoint3x4(p);
		static void Out(string what) => Screenout.Line("Gizmos." + what + " " + color);

		public static void DrawLine(Vector3 from, Vector3 to) => Out("DrawLine " + World(from) + " " + World(to));
		public static void DrawRay(Vector3 from, Vector3 direction) => Out("DrawRay " + World(from) + " " + matrix.MultiplyVector(direction));
		public static void DrawSphere(Vector3 center, float radius) => Out("DrawSphere " + World(center) + " r=" + radius.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture));
		public static void DrawWireCube(Vector3 center, Vector3 size) => Out("DrawWireCube " + World(center) + " " + size);
	}

	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
		public Vector2 contentOffset;
		public GUIStyle() { }
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public enum TextAnchor { MiddleCenter = 4 }
}

namespace UnityEditor
{
	using UnityEngine;

	/// <summary>The editor's scene-view handles: a label prints one line.</summary>
	public static class Handles
	{
		public static void Label(Vector3 position, string text, GUIStyle style) =>
			Screenout.Line("Handles.Label " + position + " \"" + text + "\" size=" + style.fontSize + " " + style.normal.textColor +
				(style.contentOffset.y != 0 ? " offset=" + style.contentOffset : ""));
	}
}
