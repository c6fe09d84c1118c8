using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh run of the game: an empty world, no saved prefs, the game's statics
// as they are when the game starts. Tests build the scene objects the host would.
public abstract class GameTest
{
	protected static readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "game-tests-prefs-" + Environment.ProcessId + ".json");

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", PrefsFile);
		File.Delete(PrefsFile);
		NewRun();
	}

	// The next start of the game on the same prefs file: the world and unsaved prefs dropped, the
	// file re-read, the game's statics back to their start values.
	protected static void NewRun()
	{
		EngineHost.Reset();
		foreach (Type type in typeof(MobileGlobal).Assembly.GetTypes())
		{
			if (type.IsGenericTypeDefinition) continue;
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (type.TypeInitializer == null) continue;
			// Reflection will not run a type initializer twice; a call from emitted code does.
			DynamicMethod rerun = new DynamicMethod("Rerun" + type.Name, null, Type.EmptyTypes, type.Module, true);
			ILGenerator il = rerun.GetILGenerator();
			il.Emit(OpCodes.Call, type.TypeInitializer);
			il.Emit(OpCodes.Ret);
			((Action)rerun.CreateDelegate(typeof(Action)))();
		}
	}

	// A scene object as a scene holds it: components added and Inspector fields set while it is
	// off, then switched on, so Awake finds its fields in place.
	protected internal static GameObject Build(string name, Action<GameObject> setup, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.active = false;
		if (parent != null) go.transform.parent = parent;
		setup(go);
		go.active = true;
		return go;
	}

	// Runs frames until done or the time is up; gives the time run.
	protected static float Until(Func<bool> done, float seconds)
	{
		float time = 0;
		for (; !done() && time < seconds; time += EngineHost.FrameTime) EngineHost.Frame();
		return time;
	}

	// A menu scene as the host holds it: the GUI camera and the starter.
	protected static void MenuScene()
	{
		Build("GUICamera", go => go.AddComponent<Camera>());
		Build("Starter", go => go.AddComponent<StarterMenu>());
	}

	// A scene object carrying T, with a child for each of its label, renderer and object fields
	// (five for an array), named after the field, as the scene's panel holds them.
	protected static T Panel<T>(string name, Action<T> setup = null, Transform parent = null) where T : Component
	{
		return Build(name, go =>
		{
			T panel = go.AddComponent<T>();
			foreach (FieldInfo f in typeof(T).GetFields())
			{
				if (f.FieldType == typeof(TextMesh) || f.FieldType == typeof(Renderer)) f.SetValue(panel, LevelScene.Child(f.Name, go.transform).AddComponent(f.FieldType.Name));
				else if (f.FieldType == typeof(GameObject)) f.SetValue(panel, LevelScene.Child(f.Name, go.transform));
				else if (f.FieldType == typeof(GameObject[])) f.SetValue(panel, Enumerable.Range(1, 5).Select(i => LevelScene.Child(f.Name + i, go.transform)).ToArray());
			}
			if (setup != null) setup(panel);
		}, parent).GetComponent<T>();
	}

	protected static void Tap(GameObject go) { go.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver); }

	protected static void AssertNoErrors()
	{
		Assert.DoesNotContain(EngineHost.Log, line => line.StartsWith("Exception") || line.StartsWith("Error"));
	}
}
