// Plain stand-in for the Unity engine: MonoBehaviour, coroutines and their yield instructions.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = World.FindMethod(GetType(), methodName, 0);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return StartCoroutine((IEnumerator)m.Invoke(this, null), methodName);
		}
		internal Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			if (destroyed || !owner.activeSelf || !owner.inScene)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { routine = routine, owner = this, methodName = methodName };
			World.coroutines.Add(c);
			c.Step(false);
			return c;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in World.coroutines) if (c.owner == this && c.methodName == methodName) c.done = true;
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in World.coroutines) if ((object)c.owner == this) c.done = true;
		}

		// Instantiate copies the serialized fields: public ones, [Serializable] classes and arrays deep.
		internal override void CopyTo(Component clone, Func<object, object> remap)
		{
			((Behaviour)clone).isEnabled = isEnabled;
			// Only public fields reach the copy, while Unity also copies private fields marked
			// with SerializeField.
			for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					Cloner.CopyField(f, this, clone, remap);
		}
	}

	public sealed class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal string methodName;
		internal bool done, steppedAtEnd;
		internal int steppedFrame;
		internal float resumeAt;

		internal bool Alive { get { return !done && (object)owner != null && !owner.destroyed && owner.owner.activeSelf && !owner.owner.destroyed; } }

		internal bool Ready(bool endOfFrame)
		{
			object wait = routine.Current;
			if (wait is WaitForEndOfFrame) return endOfFrame && !(steppedAtEnd && steppedFrame == World.frame);
			if (endOfFrame || steppedFrame == World.frame) return false;
			if (wait is WaitForSeconds) return Time.time >= resumeAt;
			if (wait is Coroutine c) return c.done;
			if (wait is AsyncOperation op) return op.isDone;
			return true;
		}

		internal void Step(bool atEnd)
		{
			steppedFrame = World.frame;
			steppedAtEnd = atEnd;
			try
			{
				if (!routine.MoveNext()) { done = true; return; }
			}
			catch (Exception e)
			{
				done = true;
				World.LogException(e);
				return;
			}
			if (routine.Current is WaitForSeconds w) resumeAt = Time.time + w.seconds;
		}
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame { }

	public sealed class AsyncOperation
	{
		internal bool isDone;
	}
}
