// The stand-in's own runtime, which plays the part of Unity's player loop: it keeps the scene's
// objects, sends the messages by name (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate,
// OnGUI, OnDisable, OnDestroy, ...), runs Invoke and coroutines, destroys at the end of the frame, loads
// scenes through the table of scene builders that the host fills, and catches, logs and counts
// every exception a message throws, as Unity does. Not part of Unity's API: the host and the tests
// drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal interface ITicking { void Tick(); }

	public static class Engine
	{
		/// <summary>Seconds of one frame when Run advances time.</summary>
		public static float FrameTime = 1f / 30f;
		/// <summary>Everything logged, in order; printed too while Echo is on.</summary>
		public static readonly List<string> Logs = new List<string>();
		public static bool Echo = true;
		/// <summary>Exceptions thrown by the game's code inside a message, coroutine or callback.</summary>
		public static int ExceptionCount;
		/// <summary>The scene builders, by scene name, in build order; the host fills them.</summary>
		public static readonly List<KeyValuePair<string, Action>> Scenes = new List<KeyValuePair<string, Action>>();
		public static string LoadedScene { get; private set; } = "";

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Behaviour> behaviours = new List<Behaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly List<KeyValuePair<string, bool>> pendingLoads = new List<KeyValuePair<string, bool>>();
		static readonly List<GameObject> built = new List<GameObject>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		static int buildDepth;
		static float fixedAccumulator;
		internal static readonly List<Action> FrameHooks = new List<Action>();
		internal static readonly List<Action> ResetHooks = new List<Action>();

		class InvokeEntry { public MonoBehaviour Target; public string Method; public float Due, Repeat; }

		// ---- host controls -------------------------------------------------------------------

		public static void AddScene(string name, Action build)
		{
			int i = Scenes.FindIndex(s => s.Key == name);
			if (i >= 0) Scenes[i] = new KeyValuePair<string, Action>(name, build);
			else Scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		/// <summary>
		/// Ends the app as Unity does when it quits (every object destroyed, with OnDisable and
		/// OnDestroy, so static events lose their handlers), then clears time, input, logs, prefs
		/// cache and hooks' state; the scene table stays.
		/// </summary>
		public static void Reset()
		{
			buildDepth = 0;
			foreach (GameObject go in objects.Where(g => !g.destroyed && !g.isAsset && g.transform.parent == null).ToArray()) DestroyNow(go);
			foreach (GameObject go in objects.ToArray()) MarkDestroyed(go);
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear();
			destroyQueue.Clear(); pendingLoads.Clear(); built.Clear();
			buildDepth = 0; fixedAccumulator = 0; ExceptionCount = 0; Logs.Clear();
			LoadedScene = "";
			Time.ResetClock();
			Input.Clear();
			Physics.ResetState();
			// Each reset seeds Random with the same fixed value, so every run draws the same
			// numbers, while Unity seeds its generator differently each time the player starts.
			Random.InitState(12345);
			PlayerPrefs.Reload();
			foreach (Action a in ResetHooks) a();
		}

		/// <summary>Runs the builder as a scene load does: Awake and OnEnable come after it has set every field.</summary>
		public static void Build(Action build)
		{
			buildDepth++;
			try { build(); }
			finally { EndBuild(); }
		}

		static void EndBuild()
		{
			if (--buildDepth > 0) return;
			while (built.Count > 0)
			{
				GameObject[] batch = built.ToArray();
				built.Clear();
				foreach (GameObject go in batch)
					if (!go.destroyed && !go.isAsset && go.activeInHierarchy) ActivateComponents(go);
			}
		}

		/// <summary>Makes a prefab: an object kept out of the scene, which only Instantiate brings in.</summary>
		public static GameObject MakePrefab(GameObject go) { SetAsset(go, true); return go; }

		/// <summary>Runs frames for the given number of seconds of unscaled time.</summary>
		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < frames; i++) Step(FrameTime);
		}

		public static void LoadScene(string name) => Application.LoadLevel(name);

		public static void ApplicationPause(bool paused) => Broadcast("OnApplicationPause", paused);
		public static void ApplicationQuit() { Broadcast("OnApplicationQuit", null); PlayerPrefs.Save(); }

		/// <summary>Calls a public method on the first active instance of the named component type, as a UI event does.</summary>
		public static object Call(string typeName, string method, params string[] args)
		{
			MonoBehaviour target = behaviours.OfType<MonoBehaviour>().Where(b => !b.destroyed && b.owner.activeInHierarchy)
				.FirstOrDefault(b => b.GetType().Name == typeName)
				?? behaviours.OfType<MonoBehaviour>().FirstOrDefault(b => !b.destroyed && b.GetType().Name == typeName);
			if (target == null) throw new ArgumentException($"no {typeName} in the scene");
			MethodInfo m = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
				.FirstOrDefault(x => x.Name == method && x.GetParameters().Count(p => !p.IsOptional) <= args.Length && x.GetParameters().Length >= args.Length);
			if (m == null) throw new ArgumentException($"{typeName} has no public {method} taking {args.Length} arguments");
			ParameterInfo[] ps = m.GetParameters();
			object[] values = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
				values[i] = i < args.Length ? Convert(args[i], ps[i].ParameterType) : ps[i].DefaultValue;
			object result = null;
			Guard(() => result = m.Invoke(target, values), target);
			if (result is IEnumerator e) StartCoroutine(target, e, method);
			return result;
		}

		static object Convert(string s, Type t)
		{
			if (t.IsEnum) return Enum.Parse(t, s, true);
			if (t == typeof(bool)) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
			return System.Convert.ChangeType(s, t, System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>The objects of the loaded scenes (prefabs left out).</summary>
		public static IEnumerable<GameObject> AllObjects() => objects.Where(o => !o.destroyed && !o.isAsset);

		// ---- logging -------------------------------------------------------------------------

		internal static void Write(string line)
		{
			Logs.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		internal static void Guard(Action action, Object context = null)
		{
			try { action(); }
			catch (Exception ex) { Report(ex); }
		}

		internal static void Report(Exception ex)
		{
			while (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
			ExceptionCount++;
			string where = string.Join(" <- ", (ex.StackTrace ?? "").Split('\n').Select(l => l.Trim())
				.Where(l => l.StartsWith("at ") && !l.Contains("System.Reflection") && !l.Contains("System.RuntimeMethodHandle")).Take(4));
			Write($"Exception: {ex.GetType().Name}: {ex.Message} {where}");
		}

		// ---- objects -------------------------------------------------------------------------

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			if (buildDepth > 0) built.Add(go);
		}

		internal static IEnumerable<GameObject> SceneObjects() => objects.Where(o => !o.destroyed && !o.isAsset);

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			if (type == typeof(GameObject)) return SceneObjects().Where(g => g.activeInHierarchy);
			return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components)
				.Where(c => !c.destroyed && type.IsInstanceOfType(c));
		}

		internal static void SetAsset(GameObject go, bool asset)
		{
			go.isAsset = asset;
			foreach (Transform c in go.transform.children) SetAsset(c.gameObject, asset);
		}

		internal static Component AddComponent(GameObject go, Type t)
		{
			if (t == typeof(Transform)) return go.transform;
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (r.Type == typeof(RectTransform)) { if (!(go.transform is RectTransform)) UpgradeTransform(go); }
				else if (r.Type != null && go.GetComponent(r.Type) == null) AddComponent(go, r.Type);
			}
			var c = (Component)Activator.CreateInstance(t, true);
			c.Attach(go);
			go.components.Add(c);
			if (c is Behaviour b) behaviours.Add(b);
			if (buildDepth == 0 && !go.isAsset && go.activeInHierarchy && c is MonoBehaviour mb) Activate(mb);
			return c;
		}

		static void UpgradeTransform(GameObject go)
		{
			Transform old = go.transform;
			var rt = new RectTransform();
			rt.Attach(go);
			Transform parent = old.parent;
			rt.localPosition = old.localPosition; rt.localRotation = old.localRotation; rt.localScale = old.localScale;
			go.transformRef = rt;
			go.components[go.components.IndexOf(old)] = rt;
			if (parent != null) { int i = parent.children.IndexOf(old); parent.children[i] = rt; rt.SetParentRaw(parent); }
			foreach (Transform c in old.children.ToArray()) { rt.children.Add(c); c.SetParentRaw(rt); }
			old.destroyed = true;
		}

		static void Activate(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake", null, false); }
			if (mb.enabledFlag && !mb.enableSent && !mb.destroyed && mb.owner.activeInHierarchy) { mb.enableSent = true; Send(mb, "OnEnable", null, false); }
		}

		static void ActivateComponents(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy) Activate(mb);
		}

		internal static void SetEnabled(Behaviour b, bool value)
		{
			if (b.enabledFlag == value) return;
			b.enabledFlag = value;
			if (!(b is MonoBehaviour mb) || b.owner == null || b.owner.isAsset || !b.owner.activeInHierarchy || buildDepth > 0 && !mb.awoken) return;
			if (value) Activate(mb);
			else if (mb.enableSent) { mb.enableSent = false; Send(mb, "OnDisable", null, false); }
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.activeSelfFlag == value) return;
			bool was = go.activeInHierarchy;
			go.activeSelfFlag = value;
			HierarchyActiveChanged(go, was);
		}

		internal static void HierarchyActiveChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (now == wasActive || go.isAsset) return;
			if (now && buildDepth > 0) { Mark(go); return; }
			Walk(go, now, true);
		}

		static void Mark(GameObject go) { built.Add(go); foreach (Transform c in go.transform.children) Mark(c.gameObject); }

		static void Walk(GameObject go, bool now, bool root = false)
		{
			if (go.destroyed || !root && !go.activeSelfFlag) return;
			if (now != go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				if (!now && c is AudioSource sound) sound.Stop(); // a hidden source stops, as in Unity
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				if (now) { if (go.activeInHierarchy) Activate(mb); }
				else
				{
					StopCoroutines(mb, x => true);
					if (mb.enableSent) { mb.enableSent = false; Send(mb, "OnDisable", null, false); }
				}
			}
			foreach (Transform c in go.transform.children.ToArray()) Walk(c.gameObject, now);
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				var all = new List<GameObject>();
				Collect(go, all);
				foreach (GameObject g in all)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour mb && mb.enableSent) { mb.enableSent = false; Send(mb, "OnDisable", null, false); }
				foreach (GameObject g in all)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy", null, false);
				go.transform.parent?.children.Remove(go.transform);
				foreach (GameObject g in all) MarkDestroyed(g);
			}
			else if (obj is Component c && !(c is Transform))
			{
				if (c is MonoBehaviour mb)
				{
					if (mb.enableSent) { mb.enableSent = false; Send(mb, "OnDisable", null, false); }
					if (mb.awoken) Send(mb, "OnDestroy", null, false);
				}
				RemoveComponent(c);
			}
			else obj.destroyed = true;
		}

		static void Collect(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform c in go.transform.children.ToArray()) Collect(c.gameObject, all);
		}

		static void MarkDestroyed(GameObject g)
		{
			foreach (Component c in g.components.ToArray()) RemoveComponent(c);
			g.destroyed = true;
			objects.Remove(g);
		}

		static void RemoveComponent(Component c)
		{
			c.destroyed = true;
			c.owner?.components.Remove(c);
			if (c is Behaviour b) behaviours.Remove(b);
			if (c is MonoBehaviour mb) { StopCoroutines(mb, x => true); invokes.RemoveAll(i => i.Target == mb); }
		}

		// ---- Instantiate: a deep copy of the hierarchy with inner references re-pointed --------

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is ScriptableObject so)
			{
				var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
				// This copy takes every instance field that is not readonly, NonSerialized or a
				// delegate, private ones included, while Unity's Instantiate copies only
				// serialized fields. Because the map is empty, references to other objects still
				// point at the originals. Class instances other than arrays and List<> are shared
				// with the original rather than deep-copied.
				CopyFields(so, copy, new Dictionary<Object, Object>(), true);
				copy.name = so.name + "(Clone)";
				return copy;
			}
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject clone = null;
			Build(() =>
			{
				clone = CloneTree(source, map);
				foreach (var pair in map.ToArray())
					if (pair.Key is Component oc && !(oc is Transform)) CopyFields(oc, (Component)pair.Value, map, IsStub(oc.GetType()));
				clone.name = source.name + "(Clone)";
				if (parent != null) clone.transform.SetParent(parent, position.HasValue);
				if (position.HasValue) { clone.transform.position = position.Value; clone.transform.rotation = rotation.Value; }
				else if (parent == null) { clone.transform.position = source.transform.position; clone.transform.rotation = source.transform.rotation; }
			});
			return original is GameObject ? clone : map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			go.activeSelfFlag = src.activeSelfFlag;
			if (src.transform is RectTransform srt) { UpgradeTransform(go); var drt = (RectTransform)go.transform; drt.sizeDelta = srt.sizeDelta; drt.anchorMin = srt.anchorMin; drt.anchorMax = srt.anchorMax; drt.pivot = srt.pivot; }
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(go);
				go.components.Add(copy);
				if (copy is Behaviour b) { behaviours.Add(b); b.enabledFlag = ((Behaviour)c).enabledFlag; }
				map[c] = copy;
			}
			foreach (Transform child in src.transform.children)
			{
				GameObject childClone = CloneTree(child.gameObject, map);
				childClone.transform.SetParentRaw(go.transform);
				go.transform.children.Add(childClone.transform);
			}
			return go;
		}

		static bool IsStub(Type t) => t.Assembly == typeof(Engine).Assembly;

		static readonly Type[] baseTypes = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject) };

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, bool allFields)
		{
			for (Type t = src.GetType(); t != null && !baseTypes.Contains(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					bool serialized = allFields || f.IsPublic || f.IsDefined(typeof(SerializeField), false);
					if (!serialized || !Serializable(f.FieldType, allFields)) continue;
					f.SetValue(dst, MapValue(f.GetValue(src), map, allFields, 0));
				}
		}

		static bool Serializable(Type t, bool allFields)
		{
			if (allFields) return !typeof(Delegate).IsAssignableFrom(t);
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return Serializable(t.GetElementType(), false);
			// An array or List<> counts as serializable whenever its element type does, so a List
			// of Lists or an array of arrays is copied here, though Unity does not serialize
			// nested collections like these.
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0], false);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
			if (t.Assembly == typeof(Engine).Assembly && t.IsValueType) return true;
			return t.IsSerializable && !t.IsGenericType;
		}

		static object MapValue(object v, Dictionary<Object, Object> map, bool allFields, int depth)
		{
			if (v == null) return null;
			Type t = v.GetType();
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (t.IsPrimitive || t.IsEnum || v is string || depth > 7) return v;
			if (v is Array a)
			{
				var copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(MapValue(a.GetValue(i), map, allFields, depth + 1), i);
				return copy;
			}
			if (v is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(t);
				foreach (object e in list) copy.Add(MapValue(e, map, allFields, depth + 1));
				return copy;
			}
			if (allFields || !t.IsSerializable) return v;
			object clone = t.IsValueType ? v : Activator.CreateInstance(t, true);
			if (t.IsValueType) clone = System.Runtime.CompilerServices.RuntimeHelpers.GetObjectValue(v);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsNotSerialized && !f.IsInitOnly && Serializable(f.FieldType, false)) f.SetValue(clone, MapValue(f.GetValue(v), map, false, depth + 1));
			return clone;
		}

		// ---- messages ------------------------------------------------------------------------

		static MethodInfo[] Methods(Type type, string name)
		{
			if (methodCache.TryGetValue((type, name), out MethodInfo[] ms)) return ms;
			var found = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				found.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && !found.Any(f => f.GetBaseDefinition() == m.GetBaseDefinition())));
			ms = found.ToArray();
			methodCache[(type, name)] = ms;
			return ms;
		}

		/// <summary>Sends a message by name. Returns whether the script has such a method.</summary>
		internal static bool Send(MonoBehaviour mb, string name, object arg, bool withArg)
		{
			MethodInfo[] ms = Methods(mb.GetType(), name);
			if (ms.Length == 0) return false;
			MethodInfo m = (withArg && arg != null ? ms.FirstOrDefault(x => x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsInstanceOfType(arg)) : null)
				?? ms.FirstOrDefault(x => x.GetParameters().Length == 0)
				?? ms.FirstOrDefault(x => x.GetParameters().Length == 1);
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 0 ? null : new[] { arg ?? (m.GetParameters()[0].ParameterType.IsValueType ? Activator.CreateInstance(m.GetParameters()[0].ParameterType) : null) };
			object result = null;
			try { result = m.Invoke(mb, args); }
			catch (Exception ex) { Report(ex); return true; }
			// Here any message whose method returns IEnumerator starts a coroutine, Update
			// included. Unity runs only some messages, such as Start, as coroutines, and logs an
			// error for an Update written as one.
			if (result is IEnumerator e && !mb.destroyed) StartCoroutine(mb, e, name);
			return true;
		}

		internal static IEnumerator CallForEnumerator(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = Methods(mb.GetType(), name).FirstOrDefault(x => typeof(IEnumerator).IsAssignableFrom(x.ReturnType) && x.GetParameters().Length == (arg == null ? 0 : 1))
				?? Methods(mb.GetType(), name).FirstOrDefault(x => typeof(IEnumerator).IsAssignableFrom(x.ReturnType));
			if (m == null) { Debug.LogError($"Coroutine '{name}' couldn't be started!"); return null; }
			try { return (IEnumerator)m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (Exception ex) { Report(ex); return null; }
		}

		static void Broadcast(string message, object arg)
		{
			foreach (Behaviour b in behaviours.ToArray())
				if (b is MonoBehaviour mb && !mb.destroyed && !mb.owner.isAsset && mb.owner.activeInHierarchy) Send(mb, message, arg, arg != null);
		}

		internal static void SendToObject(GameObject go, string message, object arg)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) Send(mb, message, arg, true);
		}

		// ---- Invoke ----------------------------------------------------------------------------

		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
		{
			invokes.Add(new InvokeEntry { Target = mb, Method = method, Due = Time.time + Math.Max(0, time), Repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string method) => invokes.RemoveAll(i => i.Target == mb && (method == null || i.Method == method));

		static void RunInvokes()
		{
			foreach (InvokeEntry i in invokes.ToArray())
			{
				if (!invokes.Contains(i) || i.Due > Time.time) continue;
				if (i.Target.destroyed) { invokes.Remove(i); continue; }
				if (i.Repeat > 0) i.Due += i.Repeat; else invokes.Remove(i);
				MethodInfo m = Methods(i.Target.GetType(), i.Method).FirstOrDefault(x => x.GetParameters().Length == 0);
				if (m == null) { Debug.LogError($"Trying to Invoke method: {i.Target.GetType().Name}.{i.Method} couldn't be called."); continue; }
				try
				{
					object r = m.Invoke(i.Target, null);
					if (r is IEnumerator e) StartCoroutine(i.Target, e, i.Method);
				}
				catch (Exception ex) { Report(ex); }
			}
		}

		// ---- coroutines ------------------------------------------------------------------------

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (mb.destroyed || mb.owner == null || !mb.owner.activeInHierarchy)
			{
				Debug.LogError($"Coroutine couldn't be started because the the game object '{mb.name}' is inactive!");
				return null;
			}
			var c = new Coroutine(mb, routine, name);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines.Where(c => c.Owner == mb && which(c)).ToArray()) { c.Done = true; coroutines.Remove(c); }
		}

		static int stepFrame = -1;
		static void Advance(Coroutine c)
		{
			c.Waiting = null;
			while (true)
			{
				if (c.Stack.Count == 0) { Finish(c); return; }
				IEnumerator top = c.Stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception ex) { Report(ex); Finish(c); return; }
				if (c.Done) return;
				if (!moved) { c.Stack.Pop(); continue; }
				object y = top.Current;
				c.LastFrame = Time.frameCount;
				switch (y)
				{
					case WaitForSeconds w: c.WaitUntil = Time.time + w.Seconds; c.Waiting = w; return;
					case CustomYieldInstruction cy: c.Waiting = cy; return;
					case IEnumerator inner: c.Stack.Push(inner); continue;
					case null: return;
					default: c.Waiting = y; return;
				}
			}
		}

		static void Finish(Coroutine c) { c.Done = true; coroutines.Remove(c); }

		static bool Ready(Coroutine c, string phase)
		{
			switch (c.Waiting)
			{
				case null: return phase == "update" && c.LastFrame < Time.frameCount;
				case WaitForSeconds _: return phase == "update" && Time.time >= c.WaitUntil;
				case WaitForEndOfFrame _: return phase == "end";
				case WaitForFixedUpdate _: return phase == "fixed";
				case Coroutine other: return phase == "update" && other.Done;
				case CustomYieldInstruction cy: return phase == "update" && !cy.keepWaiting;
				case AsyncOperation op: return phase == "update" && op.isDone;
				default: return phase == "update" && c.LastFrame < Time.frameCount;
			}
		}

		static void RunCoroutines(string phase)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.Done) continue;
				if (c.Owner.destroyed || !c.Owner.owner.activeInHierarchy) { Finish(c); continue; }
				if (Ready(c, phase)) Advance(c);
			}
		}

		// ---- the frame -------------------------------------------------------------------------

		/// <summary>One frame of dt unscaled seconds.</summary>
		public static void Step(float dt)
		{
			Time.BeginFrame(dt);
			Input.BeginFrame();
			fixedAccumulator += Time.deltaTime;
			while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.BeginFixed();
				SendAll("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				RunCoroutines("fixed");
				Time.EndFixed();
			}
			RunStarts();
			SendAll("Update");
			RunInvokes();
			RunCoroutines("update");
			foreach (Behaviour b in behaviours.ToArray())
				if (b is ITicking t && !b.destroyed && !b.owner.isAsset && b.isActiveAndEnabled) Guard(t.Tick);
			foreach (Action hook in FrameHooks.ToArray()) Guard(hook);
			SendAll("LateUpdate");
			GUI.Drawn.Clear();
			// OnGUI is sent once per frame here, so GUI.Drawn holds a single pass of draws. Unity
			// calls OnGUI once per GUI event, which means several times a frame.
			SendAll("OnGUI");
			RunCoroutines("end");
			foreach (var d in destroyQueue.ToArray())
				if (d.Value <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.Key); }
			while (pendingLoads.Count > 0)
			{
				var load = pendingLoads[0];
				pendingLoads.RemoveAt(0);
				DoLoad(load.Key, load.Value);
			}
			PlayerPrefs.SaveIfDirty();
		}

		static void RunStarts()
		{
			foreach (Behaviour b in behaviours.ToArray())
				if (b is MonoBehaviour mb && !mb.started && mb.awoken && !mb.destroyed && !mb.owner.isAsset && mb.isActiveAndEnabled)
				{
					mb.started = true;
					Send(mb, "Start", null, false);
				}
		}

		static void SendAll(string message)
		{
			foreach (Behaviour b in behaviours.ToArray())
				if (b is MonoBehaviour mb && mb.started && !mb.destroyed && !mb.owner.isAsset && mb.isActiveAndEnabled) Send(mb, message, null, false);
		}

		// ---- scenes ----------------------------------------------------------------------------

		internal static bool RequestLoad(string name, bool additive)
		{
			if (!Scenes.Any(s => s.Key == name))
			{
				Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings.");
				return false;
			}
			pendingLoads.Add(new KeyValuePair<string, bool>(name, additive));
			return true;
		}

		static void DoLoad(string name, bool additive)
		{
			int index = Scenes.FindIndex(s => s.Key == name);
			if (!additive)
			{
				foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null && !g.persistent).ToArray()) DestroyNow(go);
				foreach (var d in destroyQueue.ToArray()) if (d.Key.destroyed) destroyQueue.Remove(d);
				LoadedScene = name;
			}
			Write($"[scene] {(additive ? "additive " : "")}{name}");
			Build(Scenes[index].Value);
			if (!additive) Broadcast("OnLevelWasLoaded", index);
		}
	}
}
