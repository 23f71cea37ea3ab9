// Stand-in for the Unity player loop: the scene's object list, the simulated clock, message dispatch by name,
// Invoke, coroutines, Instantiate (tree copy), Destroy and level loading. Engine is what the player and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();
		/// <summary>Resources path -> builder of a non-GameObject asset (clip, font, texture) that an untyped Resources.Load(path) returns.</summary>
		public static Dictionary<string, Func<Object>> Assets = new Dictionary<string, Func<Object>>();
		public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static event Action OnFrame;
		public static Vector3 PointerPosition;
		public static bool PointerHeld;
		public static HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
		public static List<string> GuiClicks = new List<string>();
		public static bool Verbose;
		public static List<string> Errors = new List<string>();

		// Additions to the contract.
		public static bool QuitRequested;
		public static List<string> OpenedUrls = new List<string>();
		public static string PersistentDataPath = Path.Combine(Path.GetTempPath(), "unity-persistent");
		public static string DeviceId;
		public static string SocialUserId = "local-player";
		public static string SocialUserName = "Player";
		public static int ScreenWidth = 800, ScreenHeight = 480;
		public static float WwwTimeoutSeconds = 30f;

		internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
		static readonly List<Tuple<string, bool, AsyncOperation>> pendingLoads = new List<Tuple<string, bool, AsyncOperation>>();
		internal static readonly List<WWW> pendingWww = new List<WWW>();
		static readonly Dictionary<string, GameObject> prefabCache = new Dictionary<string, GameObject>();
		internal static readonly Dictionary<string, Object> assetCache = new Dictionary<string, Object>();
		static readonly HashSet<string> reportedMissing = new HashSet<string>();
		static int prefabDepth, buildDepth;

		internal static double time, realtime, levelLoadTime;
		internal static float deltaTime, smoothDeltaTime;
		internal static int frameCount;
		internal static string loadedLevelName = "";
		internal static HashSet<KeyCode> keysThisFrame = new HashSet<KeyCode>();
		internal static bool pointerWasHeld, pointerDown, pointerUp;

		public static IEnumerable<GameObject> AllObjects { get { return sceneObjects.Where(g => !g.destroyed).ToList(); } }

		class InvokeEntry
		{
			public MonoBehaviour target;
			public string method;
			public double due;
			public float repeat;
			public bool cancelled;
		}

		// ---------- frames ----------

		public static void Step(float dt)
		{
			frameCount++;
			deltaTime = dt;
			// The smoothed delta is set to the raw step, so no averaging happens here, unlike
			// Unity, where Time.smoothDeltaTime is a smoothed value of recent frame deltas.
			smoothDeltaTime = dt;
			time += dt;
			realtime += dt;
			keysThisFrame = new HashSet<KeyCode>(KeysDown);
			KeysDown.Clear();
			pointerDown = PointerHeld && !pointerWasHeld;
			pointerUp = !PointerHeld && pointerWasHeld;
			pointerWasHeld = PointerHeld;

			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.destroyed || mb.started || !mb.isActiveAndEnabled) continue;
				mb.started = true;
				object r = Call(mb, Messages.Of(mb).Start, null);
				if (r is IEnumerator e) StartCoroutine(mb, e, null);
			}
			// FixedUpdate runs exactly once per Step, with the same dt as Update, unlike Unity,
			// which runs it on its own fixed timestep zero or more times per frame.
			RunMessage(m => m.FixedUpdate);
			RunMessage(m => m.Update);
			RunInvokes();
			ResumeCoroutines(false);
			try { OnFrame?.Invoke(); } catch (Exception e) { ReportException(e); }
			RunMessage(m => m.LateUpdate);
			RunMessage(m => m.OnGUI);
			ResumeCoroutines(true);

			foreach (var d in pendingDestroys.ToArray())
			{
				if (d.Value > time) continue;
				pendingDestroys.Remove(d);
				if (!d.Key.destroyed) DestroyNow(d.Key);
			}
			foreach (var l in pendingLoads.ToArray())
			{
				pendingLoads.Remove(l);
				DoLoad(l.Item1, l.Item2, l.Item3);
			}
			WaitForWww();
			sceneObjects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			coroutines.RemoveAll(c => c.done);
			invokes.RemoveAll(i => i.cancelled);
		}

		static void RunMessage(Func<Messages, MethodInfo> pick)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.destroyed || !mb.started) continue;
				MethodInfo m = pick(Messages.Of(mb));
				if (m == null || !mb.isActiveAndEnabled) continue;
				Call(mb, m, null);
			}
		}

		static void WaitForWww()
		{
			var list = pendingWww.ToArray();
			pendingWww.Clear();
			var deadline = DateTime.UtcNow.AddSeconds(WwwTimeoutSeconds);
			foreach (WWW w in list)
			{
				TimeSpan left = deadline - DateTime.UtcNow;
				if (left < TimeSpan.Zero) left = TimeSpan.Zero;
				try { w.task?.Wait(left); } catch (Exception) { }
			}
		}

		public static void Reset()
		{
			foreach (GameObject go in sceneObjects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			sceneObjects.Clear();
			behaviours.Clear();
			invokes.Clear();
			foreach (Coroutine c in coroutines) c.done = true;
			coroutines.Clear();
			pendingDestroys.Clear();
			pendingLoads.Clear();
			pendingWww.Clear();
			prefabCache.Clear();
			assetCache.Clear();
			reportedMissing.Clear();
			prefabDepth = buildDepth = 0;
			time = realtime = levelLoadTime = 0;
			deltaTime = smoothDeltaTime = 0f;
			frameCount = 0;
			loadedLevelName = "";
			KeysDown.Clear();
			keysThisFrame.Clear();
			GuiClicks.Clear();
			PointerHeld = pointerWasHeld = pointerDown = pointerUp = false;
			PointerPosition = Vector3.zero;
			Errors.Clear();
			OpenedUrls.Clear();
			QuitRequested = false;
			PlayerPrefs.Forget();
			SocialPlatforms.Impl.LocalUser.ResetLocal();
			Social.ResetSocial();
			Application.ResetLog();
			Time.timeScale = 1f;
			Camera.ResetCameras();
		}

		// ---------- errors ----------

		internal static void ReportException(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			string text = e.GetType().FullName + ": " + e.Message + "\n" + e.StackTrace;
			Errors.Add(text);
			Console.Error.WriteLine(text);
			Application.RaiseLog(e.GetType().Name + ": " + e.Message, e.StackTrace ?? "", LogType.Exception);
		}

		// ---------- messages ----------

		internal sealed class Messages
		{
			static readonly Dictionary<Type, Messages> cache = new Dictionary<Type, Messages>();
			public MethodInfo Awake, OnEnable, OnDisable, Start, Update, FixedUpdate, LateUpdate, OnGUI, OnDestroy;
			public static Messages Of(MonoBehaviour mb)
			{
				return mb.messages ?? (mb.messages = OfType(mb.GetType()));
			}
			static Messages OfType(Type t)
			{
				if (!cache.TryGetValue(t, out Messages m))
				{
					m = new Messages
					{
						Awake = Find(t, "Awake", 0), OnEnable = Find(t, "OnEnable", 0), OnDisable = Find(t, "OnDisable", 0),
						Start = Find(t, "Start", 0), Update = Find(t, "Update", 0), FixedUpdate = Find(t, "FixedUpdate", 0),
						LateUpdate = Find(t, "LateUpdate", 0), OnGUI = Find(t, "OnGUI", 0), OnDestroy = Find(t, "OnDestroy", 0)
					};
					cache[t] = m;
				}
				return m;
			}
			static MethodInfo Find(Type t, string name, int args)
			{
				foreach (MethodInfo mi in Methods(t, name)) if (mi.GetParameters().Length == args) return mi;
				return null;
			}
		}

		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		internal static MethodInfo[] Methods(Type type, string name)
		{
			if (methodCache.TryGetValue((type, name), out MethodInfo[] found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && !mi.IsGenericMethodDefinition && !list.Any(x => x.GetBaseDefinition() == mi.GetBaseDefinition())) list.Add(mi);
			found = list.ToArray();
			methodCache[(type, name)] = found;
			return found;
		}

		/// <summary>Calls a method by name on a component, with no argument or the one given; returns what it returned.</summary>
		public static object CallMethod(Component target, string name, object arg, out bool found, bool argGiven)
		{
			found = false;
			MethodInfo[] ms = Methods(target.GetType(), name);
			if (ms.Length == 0) return null;
			MethodInfo pick = null;
			foreach (MethodInfo mi in ms)
			{
				int n = mi.GetParameters().Length;
				if ((argGiven || arg != null) && n == 1) { pick = mi; break; }
			}
			if (pick == null) foreach (MethodInfo mi in ms) if (mi.GetParameters().Length == 0) { pick = mi; break; }
			if (pick == null) pick = ms[0];
			found = true;
			ParameterInfo[] ps = pick.GetParameters();
			object[] args = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
			{
				Type pt = ps[i].ParameterType;
				if (i == 0 && (arg != null || argGiven) && (arg == null ? !pt.IsValueType : pt.IsInstanceOfType(arg))) args[i] = arg;
				else if (i == 0 && arg != null && arg is IConvertible && typeof(IConvertible).IsAssignableFrom(pt) && pt != typeof(string)) args[i] = Convert.ChangeType(arg, pt);
				else args[i] = ps[i].HasDefaultValue ? ps[i].DefaultValue : (pt.IsValueType ? Activator.CreateInstance(pt) : null);
			}
			return Call(target, pick, args);
		}

		internal static object Call(object target, MethodInfo m, object[] args)
		{
			if (m == null) return null;
			try { return m.Invoke(target, args); }
			catch (Exception e) { ReportException(e); return null; }
		}

		/// <summary>SendMessage to every MonoBehaviour of one object; false when none has the method.</summary>
		internal static bool SendTo(GameObject go, string name, object value)
		{
			if (go == null || go.destroyed || !go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.components.ToArray())
			{
				if (c.destroyed || !(c is MonoBehaviour)) continue;
				CallMethod(c, name, value, out bool found, value != null);
				any |= found;
			}
			return any;
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name, false);
				if (t != null) return t;
			}
			return null;
		}

		// ---------- object life ----------

		internal static void Register(GameObject go)
		{
			if (prefabDepth > 0) return;
			go.inScene = true;
			sceneObjects.Add(go);
		}

		internal static void ComponentAdded(Component c)
		{
			if (!c.go.inScene || buildDepth > 0 || !(c is MonoBehaviour mb)) return;
			if (c.go.activeInHierarchy) AwakeOne(mb);
		}

		static void AwakeOne(MonoBehaviour mb)
		{
			if (mb.awoken || mb.destroyed) return;
			mb.awoken = true;
			behaviours.Add(mb);
			Messages m = Messages.Of(mb);
			Call(mb, m.Awake, null);
			if (!mb.destroyed && mb.enabled && !mb.enabledCalled && mb.go.activeInHierarchy)
			{
				mb.enabledCalled = true;
				Call(mb, m.OnEnable, null);
			}
		}

		static void AwakenTree(GameObject go)
		{
			if (go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				if (!go.activeInHierarchy) return;
				if (!mb.awoken) AwakeOne(mb);
				else if (mb.enabled && !mb.enabledCalled)
				{
					mb.enabledCalled = true;
					Call(mb, Messages.Of(mb).OnEnable, null);
				}
			}
			foreach (Transform t in go.transform.children.ToArray()) if (t.go.activeFlag) AwakenTree(t.go);
		}

		static void DisableTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				StopCoroutines(mb, x => true);
				if (mb.enabledCalled)
				{
					mb.enabledCalled = false;
					Call(mb, Messages.Of(mb).OnDisable, null);
				}
			}
			foreach (Transform t in go.transform.children.ToArray()) if (t.go.activeFlag) DisableTree(t.go);
		}

		internal static void ActivationChanged(GameObject go, bool active)
		{
			if (!go.inScene || go.destroyed || buildDepth > 0) return;
			if (active) AwakenTree(go); else DisableTree(go);
		}

		internal static void EnabledChanged(Behaviour b, bool value)
		{
			if (!(b is MonoBehaviour mb) || !mb.awoken || mb.destroyed || !mb.go.activeInHierarchy) return;
			if (value && !mb.enabledCalled) { mb.enabledCalled = true; Call(mb, Messages.Of(mb).OnEnable, null); }
			else if (!value && mb.enabledCalled) { mb.enabledCalled = false; Call(mb, Messages.Of(mb).OnDisable, null); }
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			pendingDestroys.Add(new KeyValuePair<Object, double>(obj, time + Math.Max(0f, t)));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				var all = new List<GameObject>();
				Collect(go, all);
				foreach (GameObject g in all) foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour mb) EndBehaviour(mb);
				foreach (GameObject g in all)
				{
					g.destroyed = true;
					foreach (Component c in g.components) c.destroyed = true;
				}
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				go.transform.parentT = null;
			}
			else if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb) EndBehaviour(mb);
				c.destroyed = true;
				c.go?.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void Collect(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform t in go.transform.children) Collect(t.go, all);
		}

		static void EndBehaviour(MonoBehaviour mb)
		{
			if (mb.destroyed) return;
			StopCoroutines(mb, x => true);
			CancelInvoke(mb, null);
			Messages m = Messages.Of(mb);
			if (mb.enabledCalled) { mb.enabledCalled = false; Call(mb, m.OnDisable, null); }
			if (mb.awoken) Call(mb, m.OnDestroy, null);
			mb.destroyed = true;
		}

		// ---------- Instantiate ----------

		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			if (original is null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
			if (srcRoot == null)
			{
				Object copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var made = new List<GameObject>();
			GameObject root = CloneGo(srcRoot, map, made);
			root.name = srcRoot.name + "(Clone)";
			root.transform.localPosition = pos ?? srcRoot.transform.position;
			root.transform.localRotation = rot ?? srcRoot.transform.rotation;
			foreach (var pair in map.ToArray())
				if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)pair.Value, map);
			if (prefabDepth == 0)
			{
				foreach (GameObject g in made) { g.inScene = true; sceneObjects.Add(g); }
				if (buildDepth == 0) AwakenTree(root);
			}
			return (Object)map[original];
		}

		static GameObject CloneGo(GameObject src, Dictionary<object, object> map, List<GameObject> made)
		{
			var dst = new GameObject(src.name, false);
			made.Add(dst);
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.activeFlag = src.activeFlag;
			dst.hideFlags = src.hideFlags;
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.go = dst;
				if (c is Behaviour b) ((Behaviour)nc).EnabledRaw = b.EnabledRaw;
				dst.components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform t in src.transform.children)
			{
				if (t.destroyed) continue;
				GameObject child = CloneGo(t.go, map, made);
				child.transform.parentT = dst.transform;
				dst.transform.children.Add(child.transform);
			}
			return dst;
		}

		static readonly Type[] coreTypes = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && Array.IndexOf(coreTypes, t) < 0 && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					Type ft = f.FieldType;
					object v = f.GetValue(src);
					bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
					// Every value-type, string or Object-typed field is copied into the clone,
					// even a private one without SerializeField; Unity's Instantiate copies only
					// serialized fields and leaves the others at their defaults. Reference fields
					// of other types follow the serialized-only rule here as in Unity.
					if (ft.IsValueType || ft == typeof(string) || typeof(Object).IsAssignableFrom(ft) || v is Object)
						f.SetValue(dst, Remap(v, map, 0));
					else if (serialized && (v == null || ft.IsArray || IsList(ft) || IsSerializableClass(ft)))
						f.SetValue(dst, Remap(v, map, 0));
					// other reference values (private state, delegates) keep the copy's own initial value
				}
			}
		}

		static object Remap(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object) return map.TryGetValue(v, out object m) ? m : v;
			if (v is string || v.GetType().IsPrimitive || v.GetType().IsEnum || depth > 8) return v;
			if (v is Array a)
			{
				Array copy = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsPrimitive)
					for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map, depth + 1), i);
				return copy;
			}
			Type vt = v.GetType();
			if (IsList(vt))
			{
				var src = (IList)v;
				var copy = (IList)Activator.CreateInstance(vt);
				foreach (object e in src) copy.Add(Remap(e, map, depth + 1));
				return copy;
			}
			if (vt.IsValueType) return v;
			if (IsSerializableClass(vt))
			{
				object copy = memberwiseClone.Invoke(v, null);
				for (Type t = vt; t != null && t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.FieldType.IsPrimitive) f.SetValue(copy, Remap(f.GetValue(v), map, depth + 1));
				return copy;
			}
			return v;
		}
		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }
		static bool IsSerializableClass(Type t)
		{
			return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
				&& !typeof(IEnumerable).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t);
		}
		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		// ---------- Invoke ----------

		internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float repeat)
		{
			if (mb.destroyed) return;
			invokes.Add(new InvokeEntry { target = mb, method = method, due = time + Math.Max(0f, delay), repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string method)
		{
			foreach (InvokeEntry i in invokes) if (i.target == (object)mb && (method == null || i.method == method)) i.cancelled = true;
		}

		internal static bool IsInvoking(MonoBehaviour mb, string method)
		{
			return invokes.Any(i => !i.cancelled && i.target == (object)mb && (method == null || i.method == method));
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry i in invokes.Where(x => !x.cancelled && x.due <= time).OrderBy(x => x.due).ToArray())
			{
				if (i.cancelled) continue;
				if (i.target.destroyed) { i.cancelled = true; continue; }
				if (i.repeat < 0f) i.cancelled = true;
				else
				{
					i.due += Math.Max(i.repeat, 0.0001f);
					if (i.due <= time) i.due = time + Math.Max(i.repeat, 0.0001f);
				}
				CallMethod(i.target, i.method, null, out bool found, false);
				if (!found)
				{
					i.cancelled = true;
					Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
				}
			}
		}

		// ---------- coroutines ----------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (owner.destroyed || !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, routine = routine, methodName = name };
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			co.waitingFor = null;
			co.child = null;
			co.endOfFrame = false;
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { ReportException(e); more = false; }
			if (!more || co.done) { co.done = true; return; }
			object y = co.routine.Current;
			co.waitingFor = y;
			co.resumeFrame = frameCount + 1;
			if (y is WaitForSeconds ws) co.resumeAt = time + ws.seconds;
			else if (y is WaitForEndOfFrame) co.endOfFrame = true;
			else if (y is Coroutine c) co.child = c;
			else if (y is IEnumerator e) co.child = StartCoroutine(co.owner, e, null);
		}

		static bool Ready(Coroutine co)
		{
			if (co.endOfFrame) return false;
			object y = co.waitingFor;
			if (co.child != null) return co.child.done;
			if (y is Coroutine || y is IEnumerator) return frameCount >= co.resumeFrame;
			if (y is WaitForSeconds) return frameCount >= co.resumeFrame && time >= co.resumeAt;
			if (y is WWW w) return w.isDone;
			if (y is AsyncOperation op) return op.isDone;
			return frameCount >= co.resumeFrame;
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed) { co.done = true; continue; }
				bool go = endOfFrame ? co.endOfFrame : Ready(co);
				if (go) Advance(co);
			}
		}

		internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
		{
			foreach (Coroutine co in coroutines) if (co.owner == (object)mb && !co.done && which(co)) co.done = true;
		}

		// ---------- levels ----------

		internal static AsyncOperation LoadLevel(string name, bool additive)
		{
			var op = new AsyncOperation();
			pendingLoads.Add(Tuple.Create(name, additive, op));
			return op;
		}

		static void DoLoad(string name, bool additive, AsyncOperation op)
		{
			op.doneFlag = true;
			if (name == null || !Scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			if (!additive)
			{
				foreach (GameObject go in sceneObjects.ToArray())
					if (!go.destroyed && go.transform.parentT == null && !go.dontDestroy) DestroyNow(go);
				sceneObjects.RemoveAll(g => g.destroyed);
				loadedLevelName = name;
				levelLoadTime = time;
			}
			int first = sceneObjects.Count;
			buildDepth++;
			try { build(); }
			catch (Exception e) { ReportException(e); }
			finally { buildDepth--; }
			if (buildDepth > 0) return;
			foreach (GameObject go in sceneObjects.Skip(first).ToArray()) AwakenTree(go);
		}

		// ---------- resources ----------

		internal static GameObject LoadPrefab(string path)
		{
			if (prefabCache.TryGetValue(path, out GameObject cached)) return cached;
			if (!Prefabs.TryGetValue(path, out Func<GameObject> build)) return null;
			GameObject go = null;
			prefabDepth++;
			try { go = build(); }
			catch (Exception e) { ReportException(e); }
			finally { prefabDepth--; }
			if (go != null) prefabCache[path] = go;
			return go;
		}

		internal static void ReportMissing(string what)
		{
			if (reportedMissing.Add(what)) Debug.LogError(what);
		}
	}
}
