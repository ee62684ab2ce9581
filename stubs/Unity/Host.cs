// Part of the stand-in for the Unity engine: the player loop, messages by name, time, and the host's part
// (the editor's play button, frame stepping, keys, mouse and the scene view's gizmos) that tests and the example drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>What the editor does for its user: play mode, frames, keys, mouse and gizmos.</summary>
	public static class Host
	{
		public static bool isPlaying { get; private set; }

		/// <summary>Raised each frame after LateUpdate, where Unity renders (cameras' pre-cull, culling).</summary>
		public static event Action rendering;

		/// <summary>A new empty scene in edit mode, time at zero, no key held.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Scene.objects.ToList()) Lifecycle.Drop(go);
			Scene.objects.Clear();
			Scene.pendingDestroy.Clear();
			isPlaying = false;
			Time.Reset();
			Input.Reset();
			Random.InitState(0);
		}

		/// <summary>Enters play mode: Awake and OnEnable on every active component; Start comes with the first frame.</summary>
		public static void EnterPlayMode()
		{
			isPlaying = true;
			Time.Reset();
			var all = Scene.objects.ToList();
			foreach (GameObject go in all)
				foreach (Component c in go.components) { c.awoken = false; c.started = false; }
			foreach (GameObject go in all)
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components.ToList()) Lifecycle.Wake(c);
		}

		/// <summary>Runs frames of the player loop, each of deltaTime seconds.</summary>
		public static void Step(float deltaTime = 0.02f, int frames = 1)
		{
			for (int i = 0; i < frames; i++) Frame(deltaTime);
		}

		static void Frame(float dt)
		{
			Time.Advance(dt);
			Input.BeginFrame();
			foreach (MonoBehaviour b in Live())
				if (!b.started && b.awoken && b.isActiveAndEnabled)
				{
					b.started = true;
					if (Lifecycle.Send(b, "Start") is IEnumerator e) b.StartCoroutine(e);
				}
			Lifecycle.Broadcast("FixedUpdate");
			Lifecycle.Broadcast("Update");
			foreach (MonoBehaviour b in Live())
			{
				foreach (Coroutine c in b.coroutines.ToList()) c.Tick();
				b.coroutines.RemoveAll(c => c.done);
			}
			Lifecycle.Broadcast("LateUpdate");
			rendering?.Invoke();
			foreach (MonoBehaviour b in Live())
				if (b.started && b.isActiveAndEnabled && b.GetComponent<Camera>() != null) Lifecycle.Send(b, "OnPostRender");
			Lifecycle.Broadcast("OnRenderObject");
			Lifecycle.Broadcast("OnGUI");
			foreach (Object o in Scene.pendingDestroy.ToList()) Object.DestroyImmediate(o);
			Scene.pendingDestroy.Clear();
			Input.EndFrame();
		}

		internal static IEnumerable<MonoBehaviour> Live() =>
			Scene.objects.ToList().Where(g => !g.destroyed && g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<MonoBehaviour>().ToList());

		public static void HoldKey(KeyCode key) => Input.Hold(key);
		public static void ReleaseKey(KeyCode key) => Input.Release(key);
		/// <summary>The key goes down with the next frame and up with the one after.</summary>
		public static void PressKey(KeyCode key) => Input.Press(key);
		public static void SetMousePosition(Vector3 position) => Input.mousePositionField = position;

		/// <summary>The scene view: OnDrawGizmos on every enabled script, OnDrawGizmosSelected on the selected object's.</summary>
		public static void DrawGizmos(GameObject selected = null)
		{
			foreach (GameObject go in Scene.objects.ToList())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				{
					if (!b.enabled) continue;
					Gizmos.ResetState();
					Lifecycle.Send(b, "OnDrawGizmos");
					if (go == selected)
					{
						Gizmos.ResetState();
						Lifecycle.Send(b, "OnDrawGizmosSelected");
					}
				}
			}
		}
	}

	/// <summary>Unity's messages: methods found by name on the script, private ones included.</summary>
	static class Lifecycle
	{
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

		static MethodInfo Find(Type t, string method)
		{
			if (cache.TryGetValue((t, method), out MethodInfo m)) return m;
			for (Type k = t; k != null && k != typeof(MonoBehaviour) && k != typeof(Object); k = k.BaseType)
			{
				m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == 0);
				if (m != null) break;
			}
			cache[(t, method)] = m;
			return m;
		}

		public static object Send(object target, string method)
		{
			MethodInfo m = Find(target.GetType(), method);
			if (m == null) return null;
			try { return m.Invoke(target, null); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}

		public static void Broadcast(string method)
		{
			foreach (MonoBehaviour b in Host.Live())
				if (b.started && !b.destroyed && b.isActiveAndEnabled) Send(b, method);
		}

		static bool Runs(Component c) =>
			Host.isPlaying || c.GetType().IsDefined(typeof(ExecuteInEditMode), true) || c.GetType().IsDefined(typeof(ExecuteAlways), true);

		public static void Wake(Component c)
		{
			if (c.awoken || c.destroyed || !Runs(c)) return;
			c.awoken = true;
			if (!(c is MonoBehaviour b)) return;
			Send(b, "Awake");
			if (!b.destroyed && b.isActiveAndEnabled) Send(b, "OnEnable");
		}

		public static void Added(Component c)
		{
			if (c.gameObject.transform.awoken && c.gameObject.activeInHierarchy) Wake(c);
		}

		public static void Activate(GameObject go)
		{
			go.transform.awoken = true;
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.GetComponentsInChildren<Component>().ToList()) Wake(c);
		}

		/// <summary>Which objects under go are active now, to compare after a change.</summary>
		public static List<(GameObject, bool)> Snapshot(GameObject go) =>
			go.GetComponentsInChildren<Transform>(true).Select(t => (t.gameObject, t.gameObject.activeInHierarchy)).ToList();

		public static void Refresh(List<(GameObject, bool)> before)
		{
			foreach (var (go, was) in before)
			{
				bool now = go.activeInHierarchy;
				if (now == was) continue;
				foreach (Component c in go.components.ToList())
				{
					if (now)
					{
						if (!c.awoken) Wake(c);
						else if (c is MonoBehaviour b && b.enabled) Send(b, "OnEnable");
					}
					else if (c is MonoBehaviour b && b.awoken && b.enabled) Send(b, "OnDisable");
				}
			}
		}

		public static void ParentChanged(Transform t)
		{
			foreach (MonoBehaviour b in t.GetComponentsInChildren<MonoBehaviour>(true))
				if (Runs(b)) Send(b, "OnTransformParentChanged");
		}

		/// <summary>Takes an object out of the scene without messages (a new scene is opened).</summary>
		public static void Drop(GameObject go)
		{
			foreach (Component c in go.components) c.destroyed = true;
			go.destroyed = true;
		}
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale { get; set; } = 1;

		internal static void Reset()
		{
			time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0;
			timeScale = 1;
		}

		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
			realtimeSinceStartup += dt;
		}
	}

	public static class Application
	{
		public static bool isPlaying => Host.isPlaying;
	}

	public static class Screen
	{
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
	}
}
