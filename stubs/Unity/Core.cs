// Part of the stand-in for the Unity engine: the object model (objects, game objects, components, transforms).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		int id = ++nextId;
		string objName = "";
		internal bool destroyed;

		public virtual string name { get => objName; set => objName = value; }

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
		public override int GetHashCode() => id;
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static void Destroy(Object obj) => Destroy(obj, 0);
		/// <summary>
		/// The delay t is ignored: in play mode the object goes at the end of the current frame,
		/// and in edit mode at once, while Unity waits t seconds.
		/// </summary>
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			if (Host.isPlaying) Scene.pendingDestroy.Add(obj);
			else DestroyImmediate(obj);
		}
		public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if (IsNull(obj)) return;
			if (obj is GameObject go) go.DestroyNow();
			else if (obj is Component c) c.DestroyNow();
			else obj.destroyed = true;
		}

		public static T Instantiate<T>(T original) where T : Object => Clone(original, null, false, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent, false, null);
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => Clone(original, parent, worldPositionStays, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clone(original, null, true, (position, rotation));
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Clone(original, parent, true, (position, rotation));

		static T Clone<T>(T original, Transform parent, bool worldStays, (Vector3, Quaternion)? pose) where T : Object
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				Object copy = (Object)original.MemberwiseClone();
				copy.ResetId();
				// Every field is copied, serialized or not, and only arrays get a new copy, so
				// lists and other objects stay shared; Unity's clone copies serialized fields by
				// value.
				foreach (FieldInfo f in Fields(copy.GetType()))
					if (f.GetValue(copy) is Array a) f.SetValue(copy, a.Clone());
				copy.name = original.name + "(Clone)";
				return (T)copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneHierarchy(srcGo, map);
			foreach (var pair in map)
				if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)pair.Value, map);
			clone.name = srcGo.name + "(Clone)";
			Transform st = srcGo.transform, ct = clone.transform;
			if (pose.HasValue)
			{
				ct.SetParent(parent, false);
				ct.SetPositionAndRotation(pose.Value.Item1, pose.Value.Item2);
			}
			else if (parent != null && !worldStays)
			{
				ct.SetParent(parent, false);
			}
			else
			{
				ct.SetParent(parent, false);
				ct.SetPositionAndRotation(st.position, st.rotation);
			}
			Lifecycle.Activate(clone);
			return (T)map[original];
		}

		void ResetId() { id = ++nextId; destroyed = false; }

		static GameObject CloneHierarchy(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, false);
			go.layer = src.layer;
			go.tag = src.tag;
			go.activeSelfField = src.activeSelf;
			map[src] = go;
			Transform st = src.transform, t = go.transform;
			map[st] = t;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.gameObject = go;
				go.components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in st.children.ToList())
			{
				CloneHierarchy(child.gameObject, map).transform.SetParent(t, false);
			}
			return go;
		}

		internal static IEnumerable<FieldInfo> Fields(Type t)
		{
			for (; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			bool engine = src.GetType().Assembly == typeof(Object).Assembly;
			foreach (FieldInfo f in Fields(src.GetType()))
			{
				bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), true);
				if (!engine && (!serialized || f.IsNotSerialized || f.IsInitOnly)) continue;
				f.SetValue(dst, Remap(f.GetValue(src), map));
			}
			if (src is Behaviour b) ((Behaviour)dst).enabledField = b.enabledField;
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (v is Array a && !a.GetType().GetElementType().IsPrimitive)
			{
				Array na = (Array)a.Clone();
				for (int i = 0; i < na.Length; i++) na.SetValue(Remap(na.GetValue(i), map), i);
				return na;
			}
			if (v is IList l && v.GetType().IsGenericType)
			{
				IList nl = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) nl.Add(Remap(e, map));
				return nl;
			}
			// An array of primitive elements, a plain serializable class instance or any other
			// value comes back as the same reference, so the clone and the original share it;
			// Unity gives the clone its own copy of such serialized data.
			return v;
		}

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType<T>(false);
		public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
		{
			var res = new List<T>();
			foreach (GameObject go in Scene.objects.ToList())
			{
				if (go.destroyed || !(includeInactive || go.activeInHierarchy)) continue;
				if (go is T g) res.Add(g);
				foreach (Component c in go.components)
					if (c is T t && !c.destroyed) res.Add(t);
			}
			return res.ToArray();
		}
	}

	/// <summary>The open scene: every live game object in creation order.</summary>
	static class Scene
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static List<Object> pendingDestroy = new List<Object>();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true;
		readonly Transform tr;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { Lifecycle.Activate(this); }
		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components) AddComponent(t);
			Lifecycle.Activate(this);
		}
		internal GameObject(string name, bool unused)
		{
			this.name = name;
			tr = new Transform();
			tr.gameObject = this;
			this.components.Add(tr);
			Scene.objects.Add(this);
		}

		public Transform transform => tr;
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws when the tag is not
		/// defined in the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool CompareTag(string t) => tag == t;
		public bool activeSelf => activeSelfField;
		public bool activeInHierarchy => activeSelfField && (tr.parent == null || tr.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (value == activeSelfField) return;
			var before = Lifecycle.Snapshot(this);
			activeSelfField = value;
			Lifecycle.Refresh(before);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t)
		{
			var c = (Component)Activator.CreateInstance(t, true);
			c.gameObject = this;
			components.Add(c);
			Lifecycle.Added(c);
			return c;
		}

		public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var res = new List<T>();
			Collect(tr, includeInactive, res);
			return res.ToArray();
		}
		static void Collect<T>(Transform t, bool includeInactive, List<T> res)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy) return;
			res.AddRange(t.gameObject.GetComponents<T>());
			foreach (Transform c in t.children) Collect(c, includeInactive, res);
		}

		internal void DestroyNow()
		{
			if (destroyed) return;
			foreach (Transform c in tr.children.ToList()) c.gameObject.DestroyNow();
			foreach (Component c in components.ToList()) if (!(c is Transform)) c.DestroyNow();
			if (tr.parent != null) tr.parent.children.Remove(tr);
			tr.destroyed = true;
			destroyed = true;
			Scene.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public bool CompareTag(string t) => gameObject.CompareTag(t);
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

		internal virtual void DestroyNow()
		{
			if (destroyed) return;
			if (this is Behaviour b && b.isActiveAndEnabled && awoken) Lifecycle.Send(this, "OnDisable");
			if (awoken) Lifecycle.Send(this, "OnDestroy");
			gameObject.components.Remove(this);
			destroyed = true;
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;
		public bool enabled
		{
			get => enabledField;
			set
			{
				if (value == enabledField) return;
				enabledField = value;
				if (!gameObject.activeInHierarchy || !awoken) return;
				if (value) { Lifecycle.Send(this, "OnEnable"); }
				else Lifecycle.Send(this, "OnDisable");
			}
		}
		public bool isActiveAndEnabled => enabledField && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine(this, routine);
			coroutines.Add(co);
			co.Advance();
			return co;
		}
		public void StopAllCoroutines() { foreach (Coroutine c in coroutines) c.done = true; }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
		public static ScriptableObject CreateInstance(Type t)
		{
			var so = (ScriptableObject)Activator.CreateInstance(t, true);
			so.name = "";
			Lifecycle.Send(so, "Awake");
			Lifecycle.Send(so, "OnEnable");
			return so;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class CustomYieldInstruction : YieldInstruction, IEnumerator
	{
		public virtual bool keepWaiting => false;
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public void Reset() { }
	}

	public sealed class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float until;
		/// <summary>
		/// realtimeSinceStartup grows only as Host.Step runs frames, so this wait ends after that
		/// much stepped time rather than wall-clock time as in Unity.
		/// </summary>
		public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
		public override bool keepWaiting => Time.realtimeSinceStartup < until;
	}

	/// <summary>A running coroutine: a stack of enumerators, resumed each frame after Update.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object waitFor;
		float resumeAt;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		internal void Tick()
		{
			if (done || owner.destroyed || !owner.gameObject.activeInHierarchy) { done = true; return; }
			if (waitFor is WaitForSeconds && Time.time < resumeAt) return;
			if (waitFor is Coroutine c && !c.done) return;
			Advance();
		}

		internal void Advance()
		{
			waitFor = null;
			while (stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); done = true; return; }
				if (!more) { stack.Pop(); continue; }
				object cur = top.Current;
				if (cur is IEnumerator nested) { stack.Push(nested); continue; }
				waitFor = cur;
				if (cur is WaitForSeconds w) resumeAt = Time.time + w.seconds;
				return;
			}
			done = true;
		}
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 lp, ls = Vector3.one;
		Quaternion lr = Quaternion.identity;
		Transform parentTr;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get => lp; set => lp = value; }
		public Quaternion localRotation { get => lr; set => lr = value.normalized; }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Transform parent { get => parentTr; set => SetParent(value); }
		public int childCount => children.Count;
		public Transform GetChild(int i) => children[i];
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		public Matrix4x4 localToWorldMatrix => parentTr == null ? Matrix4x4.TRS(lp, lr, ls) : parentTr.localToWorldMatrix * Matrix4x4.TRS(lp, lr, ls);
		public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;

		public Vector3 position
		{
			get => parentTr == null ? lp : parentTr.TransformPoint(lp);
			set => lp = parentTr == null ? value : parentTr.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parentTr == null ? lr : parentTr.rotation * lr;
			set => lr = (parentTr == null ? value : Quaternion.Inverse(parentTr.rotation) * value).normalized;
		}
		public Vector3 lossyScale => parentTr == null ? ls : Vector3.Scale(parentTr.lossyScale, ls);
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }

		public Vector3 TransformPoint(Vector3 p) => localToWorldMatrix.MultiplyPoint3x4(p);
		public Vector3 InverseTransformPoint(Vector3 p) => worldToLocalMatrix.MultiplyPoint3x4(p);

		public void SetPositionAndRotation(Vector3 p, Quaternion r) { position = p; rotation = r; }

		public bool IsChildOf(Transform p)
		{
			for (Transform t = this; t != null; t = t.parentTr) if (t == p) return true;
			return false;
		}

		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentTr) return;
			if (p != null && p.IsChildOf(this)) return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			var before = Lifecycle.Snapshot(gameObject);
			if (parentTr != null) parentTr.children.Remove(this);
			parentTr = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				Vector3 pls = p == null ? Vector3.one : p.lossyScale;
				ls = new Vector3(pls.x != 0 ? ws.x / pls.x : ws.x, pls.y != 0 ? ws.y / pls.y : ws.y, pls.z != 0 ? ws.z / pls.z : ws.z);
			}
			Lifecycle.Refresh(before);
			// Only the moved hierarchy gets OnTransformParentChanged; Unity also sends
			// OnTransformChildrenChanged to the parents, which this stub never does.
			Lifecycle.ParentChanged(this);
		}

		/// <summary>
		/// Destroying a Transform here destroys its whole game object; Unity refuses and logs an
		/// error instead.
		/// </summary>
		internal override void DestroyNow() => gameObject.DestroyNow();
	}
}
