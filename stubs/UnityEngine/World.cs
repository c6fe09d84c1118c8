// Plain stand-in for the Unity engine: the scene, the life-cycle messages, the frame loop and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class World
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static readonly List<KeyValuePair<string, AsyncOperation>> loads = new List<KeyValuePair<string, AsyncOperation>>();
		internal static int frame;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		internal static void Clear()
		{
			foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear();
			coroutines.Clear();
			destroys.Clear();
			loads.Clear();
			frame = 0;
		}

		internal static void Register(GameObject go) { go.inScene = true; objects.Add(go); }

		internal static Type FindType(string name)
		{
			Type t;
			if (!types.TryGetValue(name, out t))
			{
				t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
					.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
				types[name] = t;
			}
			if (t == null) throw new ArgumentException("Can't add component because class '" + name + "' doesn't exist!");
			return t;
		}

		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			string key = type.FullName + "." + name + "/" + argCount;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
			return methods[key] = found;
		}

		internal static void LogException(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Debug.Log("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static bool Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			if (m == null) return false;
			try
			{
				object result = m.Invoke(mb, args);
				if (result is IEnumerator routine) mb.StartCoroutine(routine, m.Name);
			}
			catch (Exception e) { LogException(e); }
			return true;
		}

		internal static void Call(MonoBehaviour mb, string name) { Invoke(mb, FindMethod(mb.GetType(), name, 0), null); }

		// Runs the method of that name taking these arguments on every script of the object.
		internal static void CallAll(GameObject go, string name, object[] args)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb) Invoke(mb, FindMethod(mb.GetType(), name, args.Length), args);
		}

		internal static void Awaken(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb.isEnabled && !mb.destroyed && mb.owner.activeSelf) Call(mb, "OnEnable");
		}

		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) if (go.activeSelf && !c.destroyed) Awaken(c);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Coroutine c in coroutines) if ((object)c.owner != null && c.owner.owner == go) c.done = true;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && mb.awoken && mb.isEnabled) Call(mb, "OnDisable");
		}

		internal static GameObject Find(string name)
		{
			int slash = name.IndexOf('/');
			foreach (GameObject go in objects)
			{
				if (!go.activeSelf || go.destroyed) continue;
				if (slash < 0 && go.name == name) return go;
				if (slash > 0 && go.transform.parent == null && go.name == name.Substring(0, slash))
				{
					Transform t = go.transform.FindPath(name.Substring(slash + 1));
					if (t != null && t.gameObject.activeSelf) return t.gameObject;
				}
			}
			return null;
		}

		internal static void Collect(GameObject go, Type type, List<Component> found, bool firstOnly)
		{
			if (!go.activeSelf || (firstOnly && found.Count > 0)) return;
			foreach (Component c in go.components) if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
			foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, type, found, firstOnly);
		}

		internal static int SendMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			int receivers = 0;
			if (go.activeSelf && !go.destroyed)
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed) continue;
					MethodInfo m = hasValue ? FindMethod(mb.GetType(), name, 1) : null;
					if (m != null ? Invoke(mb, m, new[] { value }) : Invoke(mb, FindMethod(mb.GetType(), name, 0), null)) receivers++;
				}
			if (receivers == 0 && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
			return receivers;
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (obj == null) return;
			destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyNow(c);
				go.destroyed = go.transform.destroyed = true;
				go.transform.SetParent(null);
				objects.Remove(go);
				return;
			}
			Component comp = (Component)obj;
			if (comp is Transform && !comp.owner.destroyed) return;
			MonoBehaviour mb = comp as MonoBehaviour;
			if (mb != null && mb.awoken && comp.owner.inScene)
			{
				if (mb.isEnabled && comp.owner.activeSelf) Call(mb, "OnDisable");
				Call(mb, "OnDestroy");
			}
			comp.destroyed = true;
			if (!(comp is Transform)) comp.owner.components.Remove(comp);
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeSelf) foreach (Component c in go.components) if (c is MonoBehaviour mb) list.Add(mb);
			return list;
		}

		static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.awoken && mb.isEnabled && mb.owner.activeSelf && !mb.owner.destroyed; }

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (Live(mb) && !mb.started) { mb.started = true; Call(mb, "Start"); }
		}

		internal static void Broadcast(string name, object value, bool hasValue)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (Live(mb)) Invoke(mb, FindMethod(mb.GetType(), name, hasValue ? 1 : 0), hasValue ? new[] { value } : null);
		}

		static void Phase(string name)
		{
			foreach (MonoBehaviour mb in Behaviours()) if (Live(mb) && mb.started) Call(mb, name);
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.Alive && c.Ready(endOfFrame)) c.Step(endOfFrame);
			coroutines.RemoveAll(c => !c.Alive);
		}

		internal static void Frame(float dt)
		{
			frame++;
			Time.unscaledTime += dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			RunStarts();
			// Unlike Unity, which runs FixedUpdate and the physics step on a fixed timestep, zero
			// or several times a frame, this stub runs them once per frame with the frame's scaled
			// deltaTime.
			if (Time.deltaTime > 0)
			{
				Phase("FixedUpdate");
				Physics.Step(Time.deltaTime);
				RunStarts();
			}
			Phase("Update");
			RunCoroutines(false);
			foreach (GameObject go in objects.ToArray())
				if (go.activeSelf && !go.destroyed) foreach (Component c in go.components.ToArray()) c.Tick(Time.deltaTime, dt);
			Phase("LateUpdate");
			RunCoroutines(true);
			foreach (var d in destroys.ToArray())
				if (d.Value <= Time.time) { destroys.Remove(d); DestroyNow(d.Key); }
			// Each queued load runs whole at the end of the frame in which it was asked for, and
			// its isDone turns true at once, whereas Unity loads asynchronously over later frames.
			while (loads.Count > 0)
			{
				var load = loads[0];
				loads.RemoveAt(0);
				LoadLevel(load.Key);
				load.Value.isDone = true;
			}
			Input.Clear();
		}

		static void LoadLevel(string levelName)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keptOnLoad) DestroyNow(go);
			// A level name not yet known is simply added and loaded here, while Unity refuses to
			// load a scene that is missing from the build settings.
			if (!Application.levelNames.Contains(levelName)) Application.levelNames.Add(levelName);
			Application.loadedLevelName = levelName;
			Application.loadedLevel = Application.levelNames.IndexOf(levelName);
			EngineHost.LoadedLevels.Add(levelName);
			if (EngineHost.LevelLoaded != null) EngineHost.LevelLoaded(levelName);
		}
	}

	public sealed class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		internal static float time, unscaledTime;
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public sealed class Application
	{
		internal static readonly List<string> levelNames = new List<string>();
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>
		/// Always Android in this stub, whereas Unity reports the platform the game actually runs
		/// on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		/// <summary>
		/// Only stored: frames here always advance by EngineHost.FrameTime, while Unity uses
		/// targetFrameRate to pace its frames.
		/// </summary>
		public static int targetFrameRate { get; set; }

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			AsyncOperation op = new AsyncOperation();
			World.loads.Add(new KeyValuePair<string, AsyncOperation>(levelName, op));
			return op;
		}
		public static AsyncOperation LoadLevelAsync(int index)
		{
			return LoadLevelAsync(index >= 0 && index < levelNames.Count ? levelNames[index] : index.ToString());
		}
		/// <summary>
		/// Only records the address in EngineHost.OpenedURLs; Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { EngineHost.OpenedURLs.Add(url); }
	}

	// The stand-in's own host API (not Unity's): what the host program does to run the game.
	public static class EngineHost
	{
		public const float FrameTime = 1f / 60f;
		public static readonly List<string> Log = new List<string>();
		public static readonly List<string> LoadedLevels = new List<string>();
		public static readonly List<string> OpenedURLs = new List<string>();
		// Called after a scene load with the new scene's name: the host builds that scene's objects.
		public static Action<string> LevelLoaded;

		public static void Reset()
		{
			World.Clear();
			Log.Clear();
			LoadedLevels.Clear();
			OpenedURLs.Clear();
			LevelLoaded = null;
			Time.time = Time.unscaledTime = Time.deltaTime = 0;
			Time.timeScale = 1;
			Application.levelNames.Clear();
			Application.loadedLevel = 0;
			Application.loadedLevelName = "";
			Application.targetFrameRate = 0;
			Input.Clear();
			Physics.Clear();
			Network.Clear();
			Resources.Clear();
			PlayerPrefs.Load();
			// A fixed seed, so every reset replays the same random sequence, unlike Unity, whose
			// default seed differs from run to run.
			Random.generator = new System.Random(0);
		}

		public static void Frame() { World.Frame(FrameTime); }

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Ceiling(seconds / FrameTime - 1e-3); i > 0; i--) Frame();
		}

		public static Touch MakeTouch(int fingerId, TouchPhase phase, Vector2 position, Vector2 deltaPosition)
		{
			return new Touch { fingerId = fingerId, phase = phase, position = position, deltaPosition = deltaPosition };
		}
		public static void SetTouches(params Touch[] touches) { Input.touches = touches; }
		public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }
		public static void SendApplicationPause(bool paused) { World.Broadcast("OnApplicationPause", paused, true); }

		// A prefab asset, as a scene's Inspector field points at one: the object, built switched off,
		// and its children leave the scene (never awakened, not found), and it is switched on, so
		// Instantiate makes live copies of it.
		public static GameObject MakeAsset(GameObject go)
		{
			World.objects.Remove(go);
			go.inScene = false;
			go.activeSelf = true;
			foreach (Transform child in go.transform) MakeAsset(child.gameObject);
			return go;
		}

		// A collider's Inspector values, which a scene file holds and the scripts never set.
		public static Collider SetCollider(Collider collider, Vector3 size, bool isTrigger)
		{
			collider.size = size;
			collider.isTrigger = isTrigger;
			return collider;
		}

		// What another peer's Network.Instantiate makes here: a copy this peer does not own.
		public static Object NetworkInstantiateRemote(Object prefab, Vector3 position, Quaternion rotation)
		{
			return Network.Spawn(prefab, position, rotation, true);
		}

		// Hands one object's network state to another: its scripts write a stream, the other's read it.
		public static void SyncNetworkView(GameObject from, GameObject to)
		{
			BitStream stream = new BitStream { isWriting = true };
			object[] args = { stream, new NetworkMessageInfo { timestamp = Network.time } };
			World.CallAll(from, "OnSerializeNetworkView", args);
			stream.isWriting = false;
			World.CallAll(to, "OnSerializeNetworkView", args);
		}
	}
}
