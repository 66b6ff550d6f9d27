// Stand-in for the Unity engine (UnityEngine): objects, components, the scene lifecycle, coroutines
// and invokes, driven by EngineHost's frame loop. The example and the tests play the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool (Object o) { return o != null && !o.destroyed; }

		public static void Destroy (Object obj) { Destroy(obj, 0f); }

		public static void Destroy (Object obj, float t) { EngineHost.destroyQueue.Add(Tuple.Create(obj, Time.time + t)); }

		/// <summary>
		/// The stub walks up to the root and keeps the whole tree. Unity keeps only root objects
		/// and warns when given a child.
		/// </summary>
		public static void DontDestroyOnLoad (Object obj) {
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			go.kept = true;
		}

		/// <summary>
		/// The rotation is ignored, although Unity applies it to the clone. The original is also
		/// cast to GameObject, so passing a component throws here, where Unity would clone that
		/// component's object.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject clone = EngineHost.Clone((GameObject)original);
			clone.transform.position = position;
			return clone;
		}

		public static T FindObjectOfType<T> () where T : Object {
			return EngineHost.ActiveObjects().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool kept, prefab;
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; private set; }

		public GameObject (string name) {
			this.name = name;
			transform = Attach(new Transform());
			EngineHost.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return !destroyed && activeSelf && (transform.parent != null ? transform.parent.gameObject.activeInHierarchy : !prefab); }
		}

		/// <summary>
		/// Deactivating never calls OnDisable here, unlike Unity, which does.
		/// </summary>
		public void SetActive (bool value) {
			if (value == activeSelf) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy && !EngineHost.building) EngineHost.Awake(this);
		}

		internal T Attach<T> (T c) where T : Component {
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T> () where T : Component {
			T c = Attach(Activator.CreateInstance<T>());
			if (activeInHierarchy && !EngineHost.building) EngineHost.AwakeComponent(c);
			return c;
		}

		public T GetComponent<T> () { return components.OfType<T>().FirstOrDefault(); }

		/// <summary>
		/// Only whole names match, while Unity also accepts a path with slashes.
		/// </summary>
		public static GameObject Find (string name) { return EngineHost.ActiveObjects().FirstOrDefault(g => g.name == name); }

		public static GameObject FindWithTag (string tag) { return EngineHost.ActiveObjects().FirstOrDefault(g => g.tag == tag); }

		public static GameObject FindGameObjectWithTag (string tag) { return FindWithTag(tag); }

		public void SendMessage (string methodName) { SendMessage(methodName, null); }

		/// <summary>Calls the method, public or private, on every script of this object.</summary>
		public void SendMessage (string methodName, object value) {
			bool received = false;
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList()) {
				received |= mb.Call(methodName, value == null ? new object[0] : new[] { value });
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		internal bool enabledSelf = true;

		public bool enabled {
			get { return enabledSelf; }
			// Disabling never calls OnDisable here, unlike Unity, which does.
			set {
				bool was = enabledSelf;
				enabledSelf = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (!was && value && mb != null && mb.awoken && gameObject.activeInHierarchy && !EngineHost.building) mb.Call("OnEnable");
			}
		}

		internal virtual void Tick () {}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal float until;
		internal int frame;
		internal bool done;
	}

	public sealed class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();

		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine c = new Coroutine { owner = this, routine = routine };
			EngineHost.Step(c);
			if (!c.done) EngineHost.coroutines.Add(c);
			return c;
		}

		/// <summary>Stops this script's coroutines of the iterator method with that name.</summary>
		public void StopCoroutine (string methodName) {
			foreach (Coroutine c in EngineHost.coroutines.Where(c => c.owner == this && c.routine.GetType().Name.StartsWith("<" + methodName + ">"))) c.done = true;
		}

		public void Invoke (string methodName, float time) { InvokeRepeating(methodName, time, 0f); }

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			EngineHost.invokes.Add(new EngineHost.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}

		public static void print (object message) { Debug.Log(message); }

		/// <summary>Calls a method of the script by name, as the engine does; an IEnumerator result runs as a coroutine.</summary>
		internal bool Call (string methodName, params object[] args) {
			Tuple<Type, string, int> key = Tuple.Create(GetType(), methodName, args.Length);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
				}
				methods[key] = m;
			}
			if (m == null) return false;
			EngineHost.Guard(() => {
				IEnumerator routine = m.Invoke(this, args) as IEnumerator;
				if (routine != null) StartCoroutine(routine);
			});
			return true;
		}
	}

	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		/// <summary>
		/// Position is stored per object and does not move with the parent. In Unity a child's
		/// world position follows its parent.
		/// </summary>
		public Vector3 position { get; set; }
		public Vector3 eulerAngles { get; set; }

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Transform GetChild (int index) { return children[index]; }

		/// <summary>Turns the forward axis (z) towards the point: pitch about x, yaw about y.</summary>
		public void LookAt (Vector3 worldPosition) {
			Vector3 d = worldPosition - position;
			float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
			float pitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
			eulerAngles = new Vector3(pitch, yaw, 0);
		}
	}

	/// <summary>
	/// This is a separate component added next to Transform. Unity's RectTransform is a Transform
	/// that replaces it.
	/// </summary>
	public class RectTransform : Component {
		public Vector2 offsetMin { get; set; }
		public Vector2 offsetMax { get; set; }
	}

	/// <summary>
	/// The engine's own loop, for the host program: scenes, frames, key presses and clicks.
	/// </summary>
	public static class EngineHost {
		internal class Invocation { public MonoBehaviour owner; public string method; public float due, rate; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Tuple<Object, float>> destroyQueue = new List<Tuple<Object, float>>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static bool building;
		internal static string pendingLoad;
		internal static AsyncOperation asyncLoad;
		internal static int frameCount;

		/// <summary>Seconds of game time that one frame takes.</summary>
		public const float FrameTime = 0.02f;
		public static readonly List<string> Log = new List<string>();
		public static string LoadedScene { get; private set; }

		public static void RegisterScene (string sceneName, Action builder) { scenes[sceneName] = builder; }

		/// <summary>Clears the world, time and log, as a fresh start of the engine.</summary>
		public static void Reset () {
			foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) Remove(go);
			objects.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); keysDown.Clear(); Log.Clear();
			pendingLoad = null; asyncLoad = null; LoadedScene = null; frameCount = 0;
			Time.time = 0f; Time.timeScale = 1f;
		}

		/// <summary>Takes an object out of play, as a prefab asset that scripts instantiate.</summary>
		public static GameObject Prefab (GameObject go) {
			go.prefab = true;
			return go;
		}

		/// <summary>Destroys every object not kept by DontDestroyOnLoad, builds the scene, then awakes it.</summary>
		public static void LoadScene (string sceneName) {
			Action builder;
			if (!scenes.TryGetValue(sceneName, out builder)) {
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in objects.Where(g => !g.kept && g.transform.parent == null).ToList()) Remove(go);
			LoadedScene = sceneName;
			building = true;
			try { builder(); } finally { building = false; }
			foreach (GameObject go in objects.Where(g => g.transform.parent == null && g.activeInHierarchy).ToList()) Awake(go);
			DestroyDue();
		}

		public static void RunFrames (int count) {
			for (int i = 0; i < count; i++) Frame();
		}

		public static void RunSeconds (float seconds) { RunFrames((int)Math.Ceiling(seconds / FrameTime - 0.001)); }

		/// <summary>Presses the key for the next frame.</summary>
		public static void PressKey (KeyCode key) { keysDown.Add(key); }

		/// <summary>Clicks the active object of that name: its Button's onClick runs when interactable.</summary>
		public static bool Click (string objectName) {
			UI.Button button = ActiveObjects().Where(g => g.name == objectName).Select(g => g.GetComponent<UI.Button>()).FirstOrDefault(b => b != null);
			if (button == null || !button.interactable || !button.enabled) {
				Debug.Log("(no active, interactable button " + objectName + ")");
				return false;
			}
			Guard(button.onClick.Invoke);
			return true;
		}

		/// <summary>Every active object, in creation order.</summary>
		public static IEnumerable<GameObject> ActiveObjects () { return objects.Where(g => g.activeInHierarchy).ToList(); }

		public static void Frame () {
			frameCount++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			List<Behaviour> live = ActiveObjects().SelectMany(g => g.components).OfType<Behaviour>().ToList();
			foreach (MonoBehaviour mb in live.OfType<MonoBehaviour>()) {
				if (!mb.started && mb.enabledSelf && mb.gameObject.activeInHierarchy) {
					mb.started = true;
					mb.Call("Start");
				}
			}
			foreach (Behaviour b in live) {
				if (!b.enabledSelf || !b.gameObject.activeInHierarchy) continue;
				MonoBehaviour mb = b as MonoBehaviour;
				if (mb == null) b.Tick();
				else if (mb.started) mb.Call("Update");
			}
			keysDown.Clear();
			foreach (Invocation inv in invokes.ToList()) {
				if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
				if (Time.time < inv.due) continue;
				if (inv.rate > 0) inv.due += inv.rate; else invokes.Remove(inv);
				inv.owner.Call(inv.method);
			}
			foreach (Coroutine c in coroutines.ToList()) {
				if (c.done || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				WWW www = c.wait as WWW;
				if (www != null) www.WaitDone();
				else if (c.wait is Coroutine) { if (!((Coroutine)c.wait).done) continue; }
				else if (c.wait is WaitForSeconds ? Time.time < c.until - 0.0001f : frameCount <= c.frame) continue;
				Step(c);
			}
			coroutines.RemoveAll(c => c.done);
			if (asyncLoad != null) {
				asyncLoad.progress = Math.Min(1f, asyncLoad.progress + 0.25f);
				if (asyncLoad.progress >= 1f) { pendingLoad = asyncLoad.sceneName; asyncLoad = null; }
			}
			DestroyDue();
			if (pendingLoad != null) {
				string next = pendingLoad;
				pendingLoad = null;
				LoadScene(next);
			}
		}

		internal static void Step (Coroutine c) {
			bool more = false;
			Guard(() => more = c.routine.MoveNext());
			if (!more) { c.done = true; return; }
			c.wait = c.routine.Current;
			c.frame = frameCount;
			WaitForSeconds w = c.wait as WaitForSeconds;
			if (w != null) c.until = Time.time + w.seconds;
		}

		/// <summary>Runs an engine call into a script; an exception is logged and play goes on, as in Unity.</summary>
		internal static void Guard (Action call) {
			try {
				call();
			} catch (Exception e) {
				Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				Debug.LogError(inner.GetType().Name + ": " + inner.Message + " " + (inner.StackTrace ?? "").Split('\n')[0].Trim());
			}
		}

		internal static void Awake (GameObject go) {
			foreach (Component c in go.components.ToList()) AwakeComponent(c);
			foreach (Transform child in go.transform.children.ToList()) {
				if (child.gameObject.activeSelf) Awake(child.gameObject);
			}
		}

		internal static void AwakeComponent (Component c) {
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			if (!mb.awoken) {
				mb.awoken = true;
				mb.Call("Awake");
			}
			if (mb.enabledSelf) mb.Call("OnEnable");
		}

		static void DestroyDue () {
			foreach (Tuple<Object, float> d in destroyQueue.ToList()) {
				if (d.Item2 > Time.time + 0.0001f) continue;
				destroyQueue.Remove(d);
				GameObject go = d.Item1 as GameObject;
				if (go != null) Remove(go);
				else if (d.Item1 is Component) {
					d.Item1.destroyed = true;
					((Component)d.Item1).gameObject.components.Remove((Component)d.Item1);
				}
			}
		}

		static void Remove (GameObject go) {
			foreach (Transform child in go.transform.children.ToList()) Remove(child.gameObject);
			go.transform.parent = null;
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			objects.Remove(go);
		}

		/// <summary>
		/// Clones the object with its children and its components' field values; references into the
		/// original's own parts point at the clone's.
		/// </summary>
		internal static GameObject Clone (GameObject original) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasBuilding = building;
			building = true;
			GameObject clone = CloneTree(original, map);
			building = wasBuilding;
			clone.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform))) {
				for (Type t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						f.SetValue(pair.Value, MapValue(f.GetValue(pair.Key), map));
					}
				}
				Behaviour b = pair.Key as Behaviour;
				if (b != null) ((Behaviour)pair.Value).enabledSelf = b.enabledSelf;
			}
			if (clone.activeInHierarchy && !building) Awake(clone);
			return clone;
		}

		static GameObject CloneTree (GameObject original, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(original.name) { tag = original.tag };
			go.activeSelf = original.activeSelf;
			go.transform.position = original.transform.position;
			go.transform.eulerAngles = original.transform.eulerAngles;
			map[original] = go;
			map[original.transform] = go.transform;
			foreach (Component c in original.components.Where(c => !(c is Transform))) {
				map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			}
			foreach (Transform child in original.transform.children) CloneTree(child.gameObject, map).transform.parent = go.transform;
			return go;
		}

		static object MapValue (object value, Dictionary<Object, Object> map) {
			Object o = value as Object;
			if (o != null) return map.ContainsKey(o) ? map[o] : o;
			Array array = value as Array;
			if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType())) {
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(copy.GetValue(i), map), i);
				return copy;
			}
			Events.UnityEvent e = value as Events.UnityEvent;
			if (e != null) {
				Events.UnityEvent copy = (Events.UnityEvent)Activator.CreateInstance(e.GetType());
				foreach (Events.UnityAction call in e.calls) {
					Object target = call.Target as Object;
					copy.AddListener(target != null && map.ContainsKey(target) ? (Events.UnityAction)Delegate.CreateDelegate(typeof(Events.UnityAction), map[target], call.Method) : call);
				}
				return copy;
			}
			return value;
		}
	}
}
