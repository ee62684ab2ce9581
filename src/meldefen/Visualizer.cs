/*
 * Draws debug shapes with Unity's Gizmos, so a call only shows up when it is made from a gizmo
 * callback such as OnDrawGizmos. Primitives makes the single Gizmos calls, setting Gizmos.color
 * before each one, and Basics builds shapes of many points by calling one Primitives instance. The
 * static accessors hand out one shared Basics, built once, together with its Primitives.
 */
using System.Collections.Generic;
using UnityEngine;

namespace meldefen
{
	/// <summary>
	/// Debug drawing: basics() draws shapes made of many points (paths, point sets, bounds),
	/// primitives() single points, lines, rays, circles and boxes.
	/// </summary>
	public class Visualizer
	{
		/// <summary>
		/// Circles are drawn as 24 chords, one every 15 degrees.
		/// </summary>
		private const int CIRCLE_SEGMENTS = 24;

		private static readonly Basics gizmoBasics = new Basics(new Primitives(eVisType.Gizmo));

		public static Basics basics(eVisType visType = eVisType.Gizmo) => gizmoBasics;

		public static Primitives primitives(eVisType visType = eVisType.Gizmo) => gizmoBasics.prims;

		public class Primitives
		{
			public readonly eVisType visType;

			public Primitives(eVisType visType)
			{
				this.visType = visType;
			}

			public void Line(Vector3 from, Vector3 to, Color color)
			{
				Gizmos.color = color;
				Gizmos.DrawLine(from, to);
			}

			public void Ray(Vector3 from, Vector3 dir, Color color)
			{
				Gizmos.color = color;
				Gizmos.DrawRay(from, dir);
			}

			public void Point(Vector3 pos, Color color, float size = 0.1f)
			{
				Gizmos.color = color;
				// DrawSphere takes a radius, so the default size 0.1 gives a sphere 0.2 across.
				Gizmos.DrawSphere(pos, size);
			}

			public void Box(Vector3 center, Vector3 size, Color color)
			{
				Gizmos.color = color;
				Gizmos.DrawWireCube(center, size);
			}

			/// <summary>
			/// A circle on the ground plane around center.
			/// </summary>
			public void Circle(Vector3 center, Color color, float radius)
			{
				Gizmos.color = color;
				Vector3 prev = center + new Vector3(radius, 0f, 0f);
				// The loop runs up to i = 24, angle 2π, so the last point lands back on the first
				// and closes the circle; with radius 2 the first step goes to about (1.93, 0,
				// 0.52) from center.
				for (int i = 1; i <= CIRCLE_SEGMENTS; i++)
				{
					float a = i * Mathf.PI * 2f / CIRCLE_SEGMENTS;
					Vector3 next = center + new Vector3(Mathf.Cos(a) * radius, 0f, Mathf.Sin(a) * radius);
					Gizmos.DrawLine(prev, next);
					prev = next;
				}
			}
		}

		public class Basics
		{
			public readonly Primitives prims;

			public Basics(Primitives prims)
			{
				this.prims = prims;
			}

			public void Path(MPath path, Color color)
			{
				Path(path.points, color, path.isClosed);
			}

			public void Path(List<Vector3> points, Color color, bool closed = false)
			{
				// n points give n - 1 segments, and fewer than two points draw nothing.
				for (int i = 0; i + 1 < points.Count; i++) prims.Line(points[i], points[i + 1], color);
				// The closing segment needs three points, since with two it would only retrace the
				// one segment.
				if (closed && points.Count > 2) prims.Line(points[points.Count - 1], points[0], color);
			}

			public void Points(List<Vector3> points, Color color, float size)
			{
				foreach (Vector3 p in points) prims.Point(p, color, size);
			}

			public void Bounds(Bounds bounds, Color color)
			{
				prims.Box(bounds.center, bounds.size, color);
			}

			/// <summary>
			/// The bounds' outline on the ground plane, at the height of their center.
			/// </summary>
			public void BoundsXZ(Bounds bounds, Color color)
			{
				Vector3 min = bounds.min, max = bounds.max;
				float y = bounds.center.y;
				var corners = new List<Vector3>
				{
					new Vector3(min.x, y, min.z), new Vector3(max.x, y, min.z), new Vector3(max.x, y, max.z), new Vector3(min.x, y, max.z)
				};
				// The corners go around the rectangle in order, so the closed path draws its four
				// edges.
				Path(corners, color, true);
			}

			/// <summary>
			/// The shape's boundary and its holes.
			/// </summary>
			public void MShape(MShape shape, Color color)
			{
				Path(shape.boundaryPath, color);
				// Each hole is an MPath, so its own isClosed decides whether it is drawn closed.
				foreach (MPath hole in shape.holes) Path(hole, color);
			}
		}
	}
}
