// Stand-in for the Unity engine (host): the player loop, scenes, prefabs, lifecycle calls, coroutines, invokes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static float frameStep = 1f / 60f;
		public static string prefsPath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		public static string resourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static TextWriter output = Console.Out;
		public static bool quit;
		public static string loadedScene;
		public static int frameCount;
		public static GameObject pointed;
		public static Vector3 mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Animator> animators = new List<Animator>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Action<GameObject>> prefabs = new Dictionary<string, Action<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabAssets = new Dictionary<string, GameObject>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static int buildDepth, assetDepth;
		internal static string pendingLoad;

		internal class Invocation { public MonoBehaviour owner; public string method; public float at; }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void RegisterPrefab(string path, Action<GameObject> build) { prefabs[path] = build; prefabAssets.Remove(path); }

		public static void KeyDown(KeyCode key) { Input.Queue(key, true); }
		public static void KeyUp(KeyCode key) { Input.Queue(key, false); }
		public static void MouseDown() { Input.Queue(KeyCode.Mouse0, true); }
		public static void MouseUp() { Input.Queue(KeyCode.Mouse0, false); }

		public static void Reset()
		{
			// everything goes as in an unload (OnDisable/OnDestroy), so no handler of a gone object stays attached
			foreach (GameObject g in objects.ToArray()) if (!g.dead && g.transform.parent == null) DestroyNow(g);
			foreach (GameObject g in objects) { g.dead = true; foreach (Component c in g.components) c.dead = true; }
			objects.Clear(); behaviours.Clear(); animators.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear();
			pendingLoad = null; loadedScene = null; pointed = null; quit = false; frameCount = 0; buildDepth = assetDepth = 0;
			mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
			Input.Clear(); Time.Reset(); PlayerPrefs.Forget();
		}

		// Now: destroy everything not kept by DontDestroyOnLoad, then build the scene.
		public static void LoadScene(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been registered."); return; }
			foreach (GameObject g in objects.ToArray()) if (!g.dead && g.transform.parent == null && !g.keep) DestroyNow(g);
			loadedScene = name;
			Build(build);
		}

		// Runs a builder; Awake/OnEnable of what it adds wait until the outermost build ends.
		static void Build(Action build)
		{
			buildDepth++;
			try { build(); }
			catch (Exception e) { Debug.LogError(e); }
			finally { buildDepth--; }
			if (buildDepth == 0) foreach (MonoBehaviour b in behaviours.ToArray()) Refresh(b);
		}

		internal static GameObject LoadPrefab(string path)
		{
			GameObject g;
			if (prefabAssets.TryGetValue(path, out g) && g != null) return g;
			Action<GameObject> build;
			if (!prefabs.TryGetValue(path, out build)) return null;
			assetDepth++;
			try { g = new GameObject(path.Substring(path.LastIndexOf('/') + 1)); g.prefabPath = path; build(g); }
			catch (Exception e) { Debug.LogError(e); }
			finally { assetDepth--; }
			prefabAssets[path] = g;
			return g;
		}

		// Copies a prefab: its builder makes a fresh copy (scene objects are never copied by the scripts).
		internal static Object Instantiate(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject;
			// Unlike Unity, which can clone any object, only prefab roots loaded through
			// LoadPrefab can be copied. Scene objects and components are logged as errors and give
			// null.
			if (src == null || src.prefabPath == null) { Debug.LogError("Instantiate: only prefabs can be copied here"); return null; }
			GameObject copy = null;
			// The copy is made by running the prefab's builder again, not by cloning the asset's
			// current state. Changes made at runtime to the object returned by Resources.Load
			// therefore do not reach its clones, as they would in Unity.
			Build(() => { copy = new GameObject(src.name + "(Clone)"); prefabs[src.prefabPath](copy); });
			return copy;
		}

		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

		public static void Frame()
		{
			frameCount++;
			Time.Advance();
			if (pendingLoad != null) { string s = pendingLoad; pendingLoad = null; LoadScene(s); }
			Input.BeginFrame();
			MonoBehaviour[] live = behaviours.ToArray();
			foreach (MonoBehaviour b in live) if (Runs(b) && !b.started) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in live)
			{
				if (!Runs(b)) continue;
				if (!b.started) { b.started = true; Call(b, "Start"); if (!Runs(b)) continue; }
				Call(b, "Update");
			}
			RunInvokes();
			RunCoroutines();
			foreach (Animator a in animators.ToArray()) if (a.enabled && a.gameObject.activeInHierarchy) a.stateTime += Time.deltaTime * a.speed;
			foreach (MonoBehaviour b in behaviours.ToArray()) if (Runs(b) && b.started) Call(b, "LateUpdate");
			RunDestroys();
		}

		static bool Runs(MonoBehaviour b) { return !b.dead && b.awoken && b.enabled && b.go.activeInHierarchy; }

		internal static void Added(Component c)
		{
			if (c.go.asset) return;
			if (c is Animator) animators.Add((Animator)c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) return;
			behaviours.Add(b);
			Refresh(b);
		}

		// Brings Awake/OnEnable/OnDisable in line with the object's active state and enabled flag.
		internal static void Refresh(MonoBehaviour b)
		{
			// While a builder is running, buildDepth is above zero and nothing is called here.
			// Unity calls Awake and OnEnable inside AddComponent on an active object. Here they
			// wait until the outermost Build finishes, and then that Build refreshes every
			// behaviour.
			if (b.dead || b.go == null || b.go.asset || buildDepth > 0) return;
			bool live = b.go.activeInHierarchy;
			if (live && !b.awoken) { b.awoken = true; Call(b, "Awake"); if (b.dead) return; live = b.go.activeInHierarchy; }
			bool want = live && b.enabled;
			if (want && !b.onEnabled) { b.onEnabled = true; Call(b, "OnEnable"); }
			else if (!want && b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
			if (!live) StopCoroutines(b);
		}
		internal static void RefreshTree(GameObject g)
		{
			foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour) Refresh((MonoBehaviour)c);
			foreach (Transform t in g.transform.children.ToArray()) RefreshTree(t.gameObject);
		}

		// Lifecycle/message methods by name, any visibility, the most derived declaration.
		static MethodInfo Find(Type type, string name, int argCount)
		{
			var key = (type, name, argCount);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo fallback = null;
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
					int n = mi.GetParameters().Length;
					if (n == argCount) { m = mi; break; }
					if (n <= 1) fallback = mi;
				}
				if (m == null) m = fallback;
			}
			methods[key] = m;
			return m;
		}

		// Calls a method by name; exceptions are logged and swallowed. Returns what it returned.
		internal static object CallMethod(MonoBehaviour b, string name, object[] args, bool startIfCoroutine)
		{
			MethodInfo m = Find(b.GetType(), name, args.Length);
			if (m == null) return null;
			int n = m.GetParameters().Length;
			object[] a = n == args.Length ? args : n == 0 ? new object[0] : new object[] { args.Length > 0 ? args[0] : null };
			object r = null;
			try { r = m.Invoke(b, a); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
			catch (Exception e) { Debug.LogError(e); }
			if (startIfCoroutine && r is IEnumerator) StartCoroutine(b, (IEnumerator)r);
			return r;
		}
		static void Call(MonoBehaviour b, string name) { CallMethod(b, name, new object[0], true); }
		static bool Has(MonoBehaviour b, string name, int argCount) { return Find(b.GetType(), name, argCount) != null; }

		// SendMessage: every behaviour on the object that has the method.
		internal static bool Send(GameObject g, string name, object value)
		{
			bool found = false;
			object[] args = value == null ? new object[0] : new[] { value };
			foreach (Component c in g.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.dead || !Has(b, name, args.Length)) continue;
				found = true;
				CallMethod(b, name, args, true);
			}
			return found;
		}

		// The mover touches other: OnTriggerEnter(Collider) on both sides.
		public static void Trigger(GameObject mover, GameObject other)
		{
			if (mover == null || other == null || !mover.activeInHierarchy || !other.activeInHierarchy) return;
			// No physics step, rigidbody or isTrigger flag takes part here, unlike Unity. The
			// trigger happens only when the host calls this. A missing collider is added as a
			// BoxCollider, so both sides always have one to pass.
			Collider mc = mover.GetComponent<Collider>() ?? mover.AddComponent<BoxCollider>();
			Collider oc = other.GetComponent<Collider>() ?? other.AddComponent<BoxCollider>();
			if (!mc.enabled || !oc.enabled) return;
			Send(other, "OnTriggerEnter", mc);
			Send(mover, "OnTriggerEnter", oc);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (owner.go == null || !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}
		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.owner == (object)owner) { c.done = true; coroutines.Remove(c); }
		}
		static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { Finish(c); return; }
			}
			catch (Exception e) { Debug.LogError(e); Finish(c); return; }
			object y = c.routine.Current;
			c.waitFor = null; c.readyFrame = frameCount + 1; c.readyTime = float.NegativeInfinity;
			if (y is WaitForSeconds) c.readyTime = Time.time + ((WaitForSeconds)y).seconds;
			else if (y is Coroutine) c.waitFor = (Coroutine)y;
			else if (y is IEnumerator) c.waitFor = StartCoroutine(c.owner, (IEnumerator)y);
		}
		// A finished coroutine resumes the ones waiting on it in the same frame.
		static void Finish(Coroutine c)
		{
			c.done = true;
			coroutines.Remove(c);
			foreach (Coroutine p in coroutines.ToArray()) if (p.waitFor == c && !p.done) Step(p);
		}
		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.dead) { c.done = true; coroutines.Remove(c); continue; }
				bool ready = c.waitFor != null ? c.waitFor.done
					: frameCount >= c.readyFrame && Time.time >= c.readyTime;
				if (ready) Step(c);
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
		{
			invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + delay });
		}
		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.owner.dead) { invokes.Remove(i); continue; }
				if (Time.time < i.at || !invokes.Remove(i)) continue;
				CallMethod(i.owner, i.method, new object[0], true);
			}
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			if (obj == null) return;
			destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}
		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
				if (Time.time >= d.Value) { destroys.Remove(d); DestroyNow(d.Key); }
		}

		// Destroys now: OnDisable then OnDestroy on the object's and its children's behaviours.
		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			GameObject g = obj as GameObject;
			if (g == null)
			{
				Component c = obj as Component;
				if (c == null) { obj.dead = true; return; }
				if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
				if (b != null && b.awoken) Call(b, "OnDestroy");
				Kill(c);
				return;
			}
			List<GameObject> tree = new List<GameObject>();
			Collect(g, tree);
			foreach (GameObject t in tree) t.dying = true;
			foreach (GameObject t in tree)
				foreach (Component c in t.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && !b.dead && b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
				}
			foreach (GameObject t in tree)
				foreach (Component c in t.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && !b.dead && b.awoken) Call(b, "OnDestroy");
				}
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			foreach (GameObject t in tree)
			{
				foreach (Component c in t.components.ToArray()) Kill(c);
				t.dead = true;
				objects.Remove(t);
				if (pointed == (object)t) pointed = null;
			}
		}
		static void Collect(GameObject g, List<GameObject> tree)
		{
			tree.Add(g);
			foreach (Transform t in g.transform.children.ToArray()) Collect(t.gameObject, tree);
		}
		static void Kill(Component c)
		{
			c.dead = true;
			if (!(c is Transform)) c.go.components.Remove(c);
			if (c is MonoBehaviour)
			{
				behaviours.Remove((MonoBehaviour)c);
				coroutines.RemoveAll(r => { if (r.owner == (object)c) r.done = true; return r.done; });
				invokes.RemoveAll(i => i.owner == (object)c);
			}
			if (c is Animator) animators.Remove((Animator)c);
		}
	}
}
