using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public static class CollectionExtensions
{
	/// <summary>
	/// A new list holding only this item.
	/// </summary>
	public static List<T> AsList<T>(this T item)
	{
		return new List<T> { item };
	}

	/// <summary>
	/// A random element; the default value for an empty list.
	/// </summary>
	public static T GetRandom<T>(this List<T> list)
	{
		if (list.Count == 0) return default;
		return list[UnityEngine.Random.Range(0, list.Count)];
	}

	public static bool IsNullOrEmpty<T>(this List<T> list)
	{
		return list == null || list.Count == 0;
	}

	public static void ForEach<T>(this T[] array, Action<T> action)
	{
		for (int i = 0; i < array.Length; i++) action(array[i]);
	}
}

public static class ObjectExtensions
{
	public static bool IsNotNull(this object obj)
	{
		return NullChecks.isNotNull(obj);
	}
}

public static class TransformExtensions
{
	/// <summary>
	/// Destroys every child object at once (edit mode safe).
	/// </summary>
	public static void ClearChildrenImmediate(this Transform tr)
	{
		for (int i = tr.childCount - 1; i >= 0; i--)
			Object.DestroyImmediate(tr.GetChild(i).gameObject);
	}

	public static List<Transform> GetImmediateChildren(this Transform tr)
	{
		var children = new List<Transform>(tr.childCount);
		for (int i = 0; i < tr.childCount; i++) children.Add(tr.GetChild(i));
		return children;
	}

	/// <summary>
	/// Every transform below this one, depth first, this one excluded.
	/// </summary>
	public static List<Transform> GetAllChildren(this Transform tr)
	{
		var children = new List<Transform>();
		for (int i = 0; i < tr.childCount; i++)
		{
			Transform child = tr.GetChild(i);
			children.Add(child);
			children.AddRange(child.GetAllChildren());
		}
		return children;
	}
}

public static class GameObjectExtensions
{
	public static GameObject Instantiate(this GameObject prefab, Transform parent)
	{
		return Object.Instantiate(prefab, parent, false);
	}

	public static GameObject Instantiate(this GameObject prefab, Vector3 pos, Quaternion quat, Transform parent)
	{
		return Object.Instantiate(prefab, pos, quat, parent);
	}
}

public static class QuaternionExtensions
{
	/// <summary>
	/// Only the turn around the up axis.
	/// </summary>
	public static Quaternion _Y(this Quaternion q)
	{
		return Quaternion.Euler(0f, q.eulerAngles.y, 0f);
	}
}

public static class Matrix4x4Extensions
{
	/// <summary>
	/// The translation of a TRS matrix.
	/// </summary>
	public static Vector3 _T(this Matrix4x4 m)
	{
		return m.GetColumn(3);
	}

	/// <summary>
	/// The rotation of a TRS matrix.
	/// </summary>
	public static Quaternion _R(this Matrix4x4 m)
	{
		return Quaternion.LookRotation(m.GetColumn(2), m.GetColumn(1));
	}
}

public static class ColorExtensions
{
	public static Color _SwitchAlpha(this Color c, float alpha)
	{
		return new Color(c.r, c.g, c.b, alpha);
	}
}

public static class ByteExtensions
{
	/// <summary>
	/// The eight bits, most significant first.
	/// </summary>
	public static string ToBitString(this byte b)
	{
		return Convert.ToString(b, 2).PadLeft(8, '0');
	}
}
