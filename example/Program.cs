using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part: puts the named component on a new GameObject, enters play mode, steps frames
/// (pressing the given keys), draws gizmos with the object selected, then calls each named method
/// as the inspector does, a frame apart. Everything the console and the gizmos show is printed.
/// Usage: dotnet run --project example -- Component [Method ...] [--frames N] [--key K ...]
/// </summary>
static class Program
{
	static int Main(string[] args)
	{
		var names = new List<string>();
		var keys = new List<KeyCode>();
		int frames = 5;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--frames") frames = int.Parse(args[++i]);
			else if (args[i] == "--key") keys.Add(Enum.Parse<KeyCode>(args[++i], true));
			else names.Add(args[i]);
		}
		if (names.Count == 0)
		{
			Console.Error.WriteLine("usage: example Component [Method ...] [--frames N] [--key K ...]");
			return 2;
		}
		Type type = typeof(meldefen.SceneBehaviour).Assembly.GetTypes()
			.FirstOrDefault(t => t.Name == names[0] && typeof(Component).IsAssignableFrom(t));
		if (type == null)
		{
			Console.Error.WriteLine("no component named " + names[0]);
			return 2;
		}

		Host.Reset();
		var go = new GameObject(type.Name);
		Component comp = go.AddComponent(type);
		Invoke(comp, "OnValidate");
		Host.EnterPlayMode();
		for (int f = 0; f < frames; f++)
		{
			if (f == 0) keys.ForEach(Host.PressKey);
			Host.Step(0.02f);
		}
		Console.WriteLine("-- gizmos");
		Host.DrawGizmos(go);
		foreach (string method in names.Skip(1))
		{
			// Inspector clicks come in separate frames.
			if (method != names[1]) Host.Step(0.02f);
			Console.WriteLine("-- " + method);
			if (!Invoke(comp, method))
			{
				Console.Error.WriteLine("no method named " + method);
				return 2;
			}
		}
		return 0;
	}

	static bool Invoke(object target, string method)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (m == null) continue;
			m.Invoke(target, null);
			return true;
		}
		return false;
	}
}
