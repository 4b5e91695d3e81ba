// Stand-in for the Unity engine's player loop (not Unity's code): the object registry, lifecycle
// messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable), coroutines, invokes,
// SendMessage, Destroy, Instantiate and scene loading. The host drives it through Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal sealed class Invocation
	{
		internal MonoBehaviour owner;
		internal string method;
		internal float next, rate;
	}

	internal static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<(string, bool)> loadQueue = new List<(string, bool)>();
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string[] layers = new string[32];
		internal static bool building;
		static List<GameObject> built;
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		internal static IEnumerable<GameObject> live() { return objects.Where(g => !g.destroyed); }

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			if (building) built.Add(go);
		}

		// ---- messages ----

		// The most derived method of that name, whatever its access; argCount 1 also accepts a
		// method without parameters, as Unity's SendMessage does.
		static MethodInfo Method(Type type, string name, int argCount)
		{
			var key = (type, name, argCount);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				var named = t.GetMethods(flags).Where(m => m.Name == name).ToList();
				found = named.FirstOrDefault(m => m.GetParameters().Length == argCount) ?? named.FirstOrDefault(m => m.GetParameters().Length == 0);
			}
			return methods[key] = found;
		}

		internal static void SendTo(MonoBehaviour mb, string name, object arg)
		{
			var m = Method(mb.GetType(), name, 1);
			if (m != null && m.GetParameters().Length == 1) Invoke(mb, m, arg, true);
		}

		internal static void Call(MonoBehaviour mb, string name) { Invoke(mb, Method(mb.GetType(), name, 0), null, false); }

		static void Invoke(MonoBehaviour mb, MethodInfo m, object arg, bool hasArg)
		{
			if (m == null) return;
			try
			{
				object result = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { hasArg ? arg : null } : null);
				if (result is IEnumerator routine) StartCoroutine(mb, routine);
			}
			catch (TargetInvocationException e) { Host.Error(e.InnerException.ToString()); }
			catch (ArgumentException e) { Host.Error(e.ToString()); }
		}

		internal static void SendMessage(GameObject go, string name, object arg, bool hasArg, bool requireReceiver)
		{
			bool received = false;
			if (go.activeInHierarchy)
				foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
				{
					var m = Method(mb.GetType(), name, hasArg ? 1 : 0);
					if (m == null || mb.destroyed) continue;
					received = true;
					Invoke(mb, m, arg, hasArg);
				}
			if (!received && requireReceiver) Host.Error("SendMessage " + name + " has no receiver! (" + go.name + ")");
		}

		// ---- active state and lifecycle ----

		static void Subtree(Transform t, List<GameObject> list)
		{
			list.Add(t.gameObject);
			foreach (var c in t.children) Subtree(c, list);
		}

		// Runs a change to active state or parenting, then sends OnEnable/OnDisable and visibility to
		// every object whose active-in-hierarchy state changed.
		internal static void ChangeHierarchy(GameObject root, Action change)
		{
			var all = new List<GameObject>();
			Subtree(root.transform, all);
			var before = all.Select(g => g.activeInHierarchy).ToList();
			change();
			for (int i = 0; i < all.Count; i++)
			{
				var g = all[i];
				bool now = g.activeInHierarchy;
				if (now == before[i] || building) continue;
				if (now) WakeOne(g, false);
				else
				{
					foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
						if (mb.awoken && mb.enabled && !mb.destroyed) Call(mb, "OnDisable");
					foreach (var c in coroutines.Where(c => c.owner.gameObject == g)) c.done = true;
					coroutines.RemoveAll(c => c.owner.gameObject == g);
				}
				// Nothing is rendered: an object with a renderer counts as visible while it is active.
				if (g.renderer != null && g.activeInHierarchy == now)
					foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
						if (mb.awoken && !mb.destroyed) Call(mb, now ? "OnBecameVisible" : "OnBecameInvisible");
			}
		}

		// Awake (once) and OnEnable for the behaviours of an active object, stopping if a script
		// deactivates it.
		static void WakeOne(GameObject g, bool onlyNew)
		{
			foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
			{
				if (!g.activeInHierarchy) return;
				if (mb.destroyed || mb.pendingDestroy || (onlyNew && mb.awoken)) continue;
				bool first = !mb.awoken;
				mb.awoken = true;
				if (first) Call(mb, "Awake");
				if (g.activeInHierarchy && mb.enabled && !mb.destroyed) Call(mb, "OnEnable");
			}
		}

		internal static void Wake(GameObject root)
		{
			var all = new List<GameObject>();
			Subtree(root.transform, all);
			foreach (var g in all) if (g.activeInHierarchy) WakeOne(g, true);
		}

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.destroyed && !mb.pendingDestroy && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		// ---- the frame ----

		internal static void Frame(float dt)
		{
			Time.frameCount++;
			Time.deltaTime = dt * Time.scale;
			Time.time += Time.deltaTime;
			// No FixedUpdate message is sent here, although Unity calls FixedUpdate on its fixed
			// timestep before Update.
			foreach (var mb in behaviours.ToList())
				if (Runs(mb) && !mb.started) { mb.started = true; Call(mb, "Start"); }
			foreach (var mb in behaviours.ToList())
				if (Runs(mb) && mb.started) Call(mb, "Update");
			RunInvokes();
			RunCoroutines();
			foreach (var mb in behaviours.ToList())
				if (Runs(mb) && mb.started) Call(mb, "LateUpdate");
			EndOfFrame();
			Input.last = new HashSet<KeyCode>(Input.held);
			Input.reset = false;
		}

		static void RunInvokes()
		{
			foreach (var inv in invokes.ToList())
			{
				if (!invokes.Contains(inv) || Time.time < inv.next) continue;
				if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
				inv.next += inv.rate;
				Call(inv.owner, inv.method);
			}
		}

		internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float rate)
		{
			invokes.Add(new Invocation { owner = mb, method = method, next = Time.time + delay, rate = rate });
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			// The coroutine starts and runs to its first yield even when the owner's object is
			// inactive; Unity refuses to start it and logs an error. RunCoroutines ends such a
			// coroutine on the next frame.
			var co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Host.Error(e.ToString()); more = false; co.stack.Clear(); }
				if (!more) { if (co.stack.Count > 0) co.stack.Pop(); continue; }
				object y = top.Current;
				co.resumeAt = 0; co.waitFor = null; co.resumeFrame = Time.frameCount + 1;
				if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
				else if (y is Coroutine c) co.waitFor = c;
				else if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				return;
			}
			co.done = true;
			coroutines.Remove(co);
		}

		static void RunCoroutines()
		{
			foreach (var co in coroutines.ToList())
			{
				if (co.done || !coroutines.Contains(co)) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
				if (Time.frameCount < co.resumeFrame || Time.time < co.resumeAt || (co.waitFor != null && !co.waitFor.done)) continue;
				Step(co);
			}
		}

		// ---- finding, destroying, cloning ----

		internal static GameObject Find(string path)
		{
			string[] parts = path.Trim('/').Split('/');
			foreach (var g in live().Where(g => g.name == parts[0] && g.activeInHierarchy && (!path.StartsWith("/") || g.transform.parent == null)))
			{
				Transform t = parts.Length == 1 ? g.transform : g.transform.Find(string.Join("/", parts.Skip(1)));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		internal static Object[] FindObjectsOfType(Type type)
		{
			IEnumerable<Object> found = typeof(GameObject).IsAssignableFrom(type)
				? live().Where(g => g.activeInHierarchy)
				: live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => !c.destroyed && type.IsInstanceOfType(c));
			var list = found.ToList();
			var result = Array.CreateInstance(type, list.Count);
			for (int i = 0; i < list.Count; i++) result.SetValue(list[i], i);
			return (Object[])result;
		}

		internal static void Destroy(Object obj)
		{
			if (obj == null || obj.pendingDestroy) return;
			obj.pendingDestroy = true;
			destroyQueue.Add(obj);
		}

		internal static void KeepOnLoad(Object obj)
		{
			var go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) Root(go.transform).gameObject.keepOnLoad = true;
		}

		static Transform Root(Transform t) { while (t.parent != null) t = t.parent; return t; }

		/// <summary>
		/// Only OnDisable reaches the behaviours of a destroyed object or component; Unity also
		/// calls OnDestroy on each behaviour whose object had been active.
		/// </summary>
		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				var all = new List<GameObject>();
				Subtree(go.transform, all);
				foreach (var g in all)
					foreach (var mb in g.components.OfType<MonoBehaviour>())
						if (mb.awoken && mb.enabled && g.activeInHierarchy && !mb.destroyed) Call(mb, "OnDisable");
				go.transform.Detach();
				foreach (var g in all)
				{
					foreach (var c in g.components) c.destroyed = true;
					g.destroyed = true;
				}
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb && mb.awoken && mb.enabled && c.gameObject.activeInHierarchy) Call(mb, "OnDisable");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void EndOfFrame()
		{
			while (destroyQueue.Count > 0)
			{
				var list = destroyQueue.ToList();
				destroyQueue.Clear();
				foreach (var o in list) DestroyNow(o);
			}
			Prune();
			var loads = loadQueue.ToList();
			loadQueue.Clear();
			foreach (var (name, additive) in loads) Load(name, additive);
		}

		static void Prune()
		{
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			coroutines.RemoveAll(c => c.owner.destroyed);
			invokes.RemoveAll(i => i.owner.destroyed);
		}

		internal static void QueueLoad(string name, bool additive) { loadQueue.Add((name, additive)); }

		internal static void Load(string name, bool additive)
		{
			Action build;
			// A scene that is not registered is only logged and never added to Host.Errors; Unity
			// reports it as an error.
			if (!scenes.TryGetValue(name, out build)) { Host.Log("Scene '" + name + "' is not part of this build; nothing loaded."); return; }
			if (!additive)
			{
				foreach (var g in live().Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(g);
				Prune();
			}
			built = new List<GameObject>();
			building = true;
			try { build(); }
			finally { building = false; }
			foreach (var g in built) if (g.activeInHierarchy) WakeOne(g, true);
		}

		// Clones an object with its children and components; references inside the clone point at
		// the clone. Behaviours get their serialized (public) fields; engine components all fields.
		internal static Object Instantiate(Object original)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var pairs = new List<(Component, Component)>();
			GameObject clone = CloneTree(source, map, pairs);
			clone.name = source.name + "(Clone)";
			clone.transform.position = source.transform.position;
			clone.transform.rotation = source.transform.rotation;
			foreach (var (from, to) in pairs) CopyFields(from, to, map);
			if (clone.activeInHierarchy) Wake(clone);
			return original is GameObject ? clone : map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			var go = new GameObject(src.name) { layer = src.layer, tag = src.tag, activeSelf = src.activeSelf };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (var c in src.components.Skip(1).Where(c => !c.destroyed))
			{
				var copy = go.AddComponentInternal(c.GetType());
				map[c] = copy;
				pairs.Add((c, copy));
			}
			foreach (var child in src.transform.children)
				CloneTree(child.gameObject, map, pairs).transform.Attach(go.transform);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool engineType = from.GetType().Assembly == typeof(Engine).Assembly && !(from is MonoBehaviour);
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly) continue;
					// For behaviours, private fields marked SerializeField are skipped, though
					// Unity copies them on Instantiate.
					if (!engineType && !f.IsPublic) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object mapped;
			if (value is Object o && map.TryGetValue(o, out mapped)) return mapped;
			if (value is Array a && !(a.GetType().GetElementType().IsValueType))
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is Array values) return values.Clone();
			// A list, or any other reference value that is neither an engine object nor an array,
			// ends up shared by original and clone; Unity gives the clone its own copy of
			// serialized lists and Serializable objects.
			return value;
		}
	}
}
