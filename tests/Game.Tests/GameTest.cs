using System;
using System.IO;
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

	protected static void Tap(GameObject go) { go.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver); }

	protected static void AssertNoErrors()
	{
		Assert.DoesNotContain(EngineHost.Log, line => line.StartsWith("Exception") || line.StartsWith("Error"));
	}
}
