// Stand-in for the Unity engine (not rebuilt): the player loop, scene loading, coroutines and copying.
// Host is the stand-in's own surface for the host program (example/): scenes, frames, input, platform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		/// <summary>
		/// allowSceneActivation is never read. Frame finishes a requested load on the next frame
		/// even when it is false. Unity instead holds progress at 0.9 and leaves the scene inactive
		/// until the flag is set to true.
		/// </summary>
		public bool allowSceneActivation = true;
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitingOn;
		internal float until;
		internal int frame;
		internal bool done;
		internal Coroutine parent;
	}

	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static bool building;
		internal class Invocation { public MonoBehaviour owner; public string method; public float time; }

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static string pendingScene;
		static AsyncOperation pendingLoad;
		static int frameCount;
		static bool atEndOfFrame;

		public static string SceneName { get; private set; }
		public static bool QuitRequested;
		public static RuntimePlatform Platform = RuntimePlatform.WindowsPlayer;
		public static List<string> GuiLabels = new List<string>();
		public static HashSet<KeyCode> Keys { get { return Input.held; } }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		// Marks a hierarchy as a prefab asset: it never wakes, Find never sees it, and loads leave it alone.
		public static void Prefab(GameObject go)
		{
			foreach (Transform t in go.transform.Walk(true))
				t.gameObject.isAsset = true;
		}

		public static IEnumerable<GameObject> Objects { get { return Live(); } }
		public static void MouseDown(float x, float y) { Input.mouseDown = true; Input.mousePos = new Vector3(x, y, 0); }
		public static void AddTouch(Touch touch) { Input.touchList.Add(touch); }

		public static void Start(string scene) { Load(scene); }

		internal static AsyncOperation RequestLoad(string scene)
		{
			var op = new AsyncOperation();
			if (!scenes.ContainsKey(scene))
			{
				Debug.LogError("Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings");
				return op;
			}
			pendingScene = scene;
			pendingLoad = op;
			op.progress = 0.9f;
			return op;
		}

		// Everything back to a fresh start (tests start the host anew).
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList())
				if (go.transform.parent == null)
					DestroyNow(go);
			objects.Clear();
			pendingDestroy.Clear();
			routines.Clear();
			invokes.Clear();
			pendingScene = null;
			SceneName = null;
			QuitRequested = false;
			Platform = RuntimePlatform.WindowsPlayer;
			GuiLabels.Clear();
			Input.held.Clear();
			Input.EndFrame();
			Time.Reset();
			Screen.width = 1280;
			Screen.height = 720;
			Screen.fullScreen = true;
			PlayerPrefs.Forget();
			Physics2D.ClearContacts();
			Debug.callback = null;
		}

		public static void Frame()
		{
			frameCount++;
			if (pendingScene != null)
				Load(pendingScene);
			Time.Advance();
			RunStarts();
			if (Time.deltaTime > 0)
			{
				// FixedUpdate runs at most once per frame here, and physics steps by that frame's
				// deltaTime. Unity instead runs FixedUpdate on a fixed timestep, zero or more
				// times per frame.
				Broadcast("FixedUpdate");
				Physics2D.Simulate(Time.deltaTime);
			}
			RunStarts();
			Broadcast("Update");
			Broadcast("LateUpdate");
			// Coroutines that wait on null, a delay or a load resume here, after LateUpdate. Unity
			// resumes them after Update and before LateUpdate.
			foreach (Coroutine c in routines.ToList())
				if (!c.done && (c.waitingOn == null && c.frame < frameCount
					|| c.waitingOn is WaitForSeconds && Time.time >= c.until
					|| c.waitingOn is AsyncOperation && ((AsyncOperation)c.waitingOn).isDone))
					Step(c);
			foreach (Invocation i in invokes.ToList())
				if (Time.time >= i.time && invokes.Remove(i) && i.owner)
					Call(i.owner, i.method, null);
			atEndOfFrame = true;
			foreach (Coroutine c in routines.ToList())
				if (!c.done && c.waitingOn is WaitForEndOfFrame && c.frame <= frameCount)
					Step(c);
			atEndOfFrame = false;
			routines.RemoveAll(c => c.done);
			while (pendingDestroy.Count > 0)
			{
				Object o = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				if (o is GameObject)
					DestroyNow((GameObject)o);
				else if (o is Component && !o.destroyed)
				{
					var c = (Component)o;
					if (c is MonoBehaviour)
						Disable((MonoBehaviour)c, true);
					c.gameObject.components.Remove(c);
					c.destroyed = true;
				}
			}
			GuiLabels.Clear();
			Broadcast("OnGUI");
			Input.EndFrame();
		}

		static void Load(string scene)
		{
			pendingScene = null;
			foreach (GameObject go in objects.ToList())
				if (go.transform.parent == null && !go.keep && !go.isAsset && !go.destroyed)
					DestroyNow(go);
			Time.levelLoadTime = Time.time;
			SceneName = scene;
			int first = objects.Count;
			building = true;
			try { scenes[scene](); }
			finally { building = false; }
			foreach (GameObject go in objects.Skip(first).ToList())
				if (IsLive(go) && go.activeInHierarchy)
					foreach (Component c in go.components.ToList())
						if (go.activeInHierarchy)
							Wake(c, true);
			if (pendingLoad != null)
			{
				pendingLoad.progress = 1;
				pendingLoad.isDone = true;
				pendingLoad = null;
			}
		}

		internal static bool IsLive(GameObject go) { return !go.destroyed && !go.transform.root.gameObject.isAsset; }
		internal static IEnumerable<GameObject> Live() { return objects.Where(IsLive).ToList(); }

		static IEnumerable<MonoBehaviour> Running()
		{
			return Live().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in Running())
				if (mb.awoken && !mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
				{
					mb.started = true;
					object r = Invoke(mb, "Start", null);
					if (r is IEnumerator)
						StartCoroutine(mb, (IEnumerator)r);
				}
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in Running())
				if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
					Call(mb, message, null);
		}

		internal static void Wake(Component c, bool enable)
		{
			var mb = c as MonoBehaviour;
			if (mb == null || mb.destroyed)
				return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake", null);
			}
			if (enable && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
				Call(mb, "OnEnable", null);
		}

		static void Disable(MonoBehaviour mb, bool destroying)
		{
			if (mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy)
				Call(mb, "OnDisable", null);
			StopCoroutines(mb);
			if (destroying && mb.awoken)
				Call(mb, "OnDestroy", null);
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (building || !IsLive(go))
				return;
			foreach (Transform t in go.transform.Walk(true).ToList())
			{
				if (t.gameObject.activeInHierarchy != nowActive)
					continue;
				foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
				{
					if (nowActive && t.gameObject.activeInHierarchy)
						Wake(mb, true);
					else if (!nowActive && mb.awoken)
					{
						if (mb.enabled)
							Call(mb, "OnDisable", null);
						StopCoroutines(mb);
					}
				}
			}
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed)
				return;
			foreach (Transform t in go.transform.Walk(true).Reverse().ToList())
			{
				foreach (Component c in t.gameObject.components.ToList())
				{
					if (c is MonoBehaviour && IsLive(go))
						Disable((MonoBehaviour)c, true);
					c.destroyed = true;
				}
				t.gameObject.destroyed = true;
			}
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
			objects.RemoveAll(o => o.destroyed);
			invokes.RemoveAll(i => i.owner.destroyed);
		}

		// Messages are found by name, private ones too, the most derived one winning.
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static MethodInfo Find(Type type, string name)
		{
			MethodInfo m;
			if (methods.TryGetValue((type, name), out m))
				return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[(type, name)] = m;
		}

		internal static bool Call(MonoBehaviour mb, string name, object arg)
		{
			if (Find(mb.GetType(), name) == null)
				return false;
			Invoke(mb, name, arg);
			return true;
		}

		static object Invoke(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = Find(mb.GetType(), name);
			if (m == null)
				return null;
			try { return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return null;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			routines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in routines)
				if (c.owner == (object)owner)
					c.done = true;
		}

		static void Step(Coroutine c)
		{
			// A coroutine started on an inactive object is silently marked done here, and
			// StartCoroutine still returns it. Unity instead logs an error and does not start the
			// coroutine.
			if (!c.owner || !c.owner.gameObject.activeInHierarchy)
				c.done = true;
			if (c.done)
				return;
			bool more = false;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); }
			if (!more)
			{
				c.done = true;
				if (c.parent != null && !c.parent.done)
					Step(c.parent);
				return;
			}
			object y = c.routine.Current;
			c.frame = frameCount + (atEndOfFrame ? 1 : 0);
			c.waitingOn = y is YieldInstruction ? y : null;
			if (y is WaitForSeconds)
				c.until = Time.time + ((WaitForSeconds)y).seconds;
			Coroutine child = y as Coroutine ?? (y is IEnumerator ? StartCoroutine(c.owner, (IEnumerator)y) : null);
			if (child != null)
			{
				if (child.done)
				{
					Step(c);
					return;
				}
				child.parent = c;
				c.waitingOn = child;
			}
		}

		// Instantiate: copies the whole hierarchy with every component's serialized fields, pointing
		// references inside the copy at the copy, then wakes it.
		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			bool wasBuilding = building;
			building = true;
			GameObject copy = CopyObject(src, null, map);
			building = wasBuilding;
			copy.name = src.name + "(Clone)";
			if (position.HasValue)
			{
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation;
			}
			foreach (var pair in map.ToList())
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields(pair.Key, pair.Value, map);
					if (pair.Key is Behaviour)
						((Behaviour)pair.Value).enabledFlag = ((Behaviour)pair.Key).enabledFlag;
				}
			if (!building && copy.activeInHierarchy)
				foreach (Transform t in copy.transform.Walk(false).ToList())
					foreach (Component c in t.gameObject.components.ToList())
						if (t.gameObject.activeInHierarchy)
							Wake(c, true);
			return (Object)map[original];
		}

		static GameObject CopyObject(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			map[src] = go;
			if (src.transform is RectTransform)
				go.AddComponent<RectTransform>().sizeDelta = ((RectTransform)src.transform).sizeDelta;
			map[src.transform] = go.transform;
			go.transform.SetParent(parent, false);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			if (!src.activeSelf)
				go.SetActive(false);
			foreach (Component c in src.components)
				if (!(c is Transform))
				{
					Component n = (Component)Activator.CreateInstance(c.GetType(), true);
					n.go = go;
					go.components.Add(n);
					map[c] = n;
				}
			foreach (Transform child in src.transform.children)
				CopyObject(child.gameObject, go.transform, map);
			return go;
		}

		static bool IsEngineType(Type t) { return t.Namespace != null && t.Namespace.StartsWith("UnityEngine"); }

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (IsEngineType(t) || !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
					{
						object v = CopyValue(f.GetValue(from), map, out bool keep);
						if (keep)
							f.SetValue(to, v);
					}
		}

		static object CopyValue(object v, Dictionary<object, object> map, out bool keep)
		{
			keep = true;
			if (v == null || v is string || v.GetType().IsPrimitive || v is Enum)
				return v;
			object mapped;
			if (v is Object)
				return map.TryGetValue(v, out mapped) ? mapped : v;
			// Delegate fields here, and list or dictionary fields below, are copied into the clone
			// and pointed at the copy. Unity's serializer skips delegate and dictionary fields, so
			// a Unity clone keeps only what its field initializers give.
			if (v is Delegate)
			{
				Delegate[] parts = ((Delegate)v).GetInvocationList();
				return Delegate.Combine(parts.Select(d => d.Target != null && map.TryGetValue(d.Target, out mapped)
					? Delegate.CreateDelegate(d.GetType(), mapped, d.Method) : d).ToArray());
			}
			Type type = v.GetType();
			if (v is Array)
			{
				var src = (Array)v;
				Array a = Array.CreateInstance(type.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++)
					a.SetValue(CopyValue(src.GetValue(i), map, out _), i);
				return a;
			}
			if (v is IList || v is IDictionary)
			{
				object n = Activator.CreateInstance(type);
				if (v is IList)
					foreach (object e in (IList)v)
						((IList)n).Add(CopyValue(e, map, out _));
				else
					foreach (DictionaryEntry e in (IDictionary)v)
						((IDictionary)n)[CopyValue(e.Key, map, out _)] = CopyValue(e.Value, map, out _);
				return n;
			}
			if (type.IsValueType || type.IsSerializable || IsEngineType(type))
			{
				object n = type.IsValueType ? v : RuntimeHelpers.GetUninitializedObject(type);
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(n, CopyValue(f.GetValue(v), map, out _));
				return n;
			}
			keep = false;
			return null;
		}
	}
}
