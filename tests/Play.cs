using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What a user does in the editor: a component on a new GameObject, fields set in the inspector,
/// methods called from the inspector; and what they see, the console's and the gizmos' lines.
/// </summary>
public static class Play
{
	const BindingFlags ALL = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static;

	/// <summary>A fresh scene with the component on a new GameObject, in edit mode.</summary>
	public static T Add<T>(string name = null) where T : Component
	{
		Host.Reset();
		return On<T>(name ?? typeof(T).Name);
	}

	/// <summary>The component on another new GameObject of the same scene.</summary>
	public static T On<T>(string name = null) where T : Component => new GameObject(name ?? typeof(T).Name).AddComponent<T>();

	/// <summary>Sets a field as the inspector does; OnValidate runs.</summary>
	public static void Set(object target, string field, object value)
	{
		Field(target.GetType(), field).SetValue(target, value);
		Call(target, "OnValidate");
	}

	public static T Get<T>(object target, string field) => (T)Field(target.GetType(), field).GetValue(target);

	static FieldInfo Field(Type t, string name)
	{
		for (; t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, ALL | BindingFlags.DeclaredOnly);
			if (f != null) return f;
		}
		throw new MissingFieldException(name);
	}

	/// <summary>Calls a method by name, private ones included, as the inspector's button does.</summary>
	public static object Call(object target, string method, params object[] args)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(method, ALL | BindingFlags.DeclaredOnly, null, Array.ConvertAll(args, a => a.GetType()), null);
			if (m == null) continue;
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}
		return null;
	}

	/// <summary>What the action printed to the console and the scene view.</summary>
	public static string Capture(Action action)
	{
		TextWriter old = Console.Out;
		var sw = new StringWriter();
		Console.SetOut(sw);
		try { action(); }
		finally { Console.SetOut(old); }
		return sw.ToString();
	}

	public static string[] Lines(string output) => output.Split('\n', StringSplitOptions.RemoveEmptyEntries);
}
