// Stand-in for the Unity engine's scene and frame loop: the objects of the loaded scene, cloning, end-of-frame
// destruction, scene loading and the per-frame Start/Update calls that the player (stubs/Player) drives.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class SceneGraph
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		internal static string loadedLevelName = "";
		internal static string pendingLevel;

		/// <summary>Replies from outside (the server stand-ins), run once the frame's own code has returned, as a network reply arrives after the call that asked for it.</summary>
		internal static readonly Queue<Action> arrivals = new Queue<Action>();
		/// <summary>Above 0 while the player runs the game's code (a load, a frame, a handler); outside it (a test calling the game itself) replies come at once.</summary>
		internal static int playing;

		/// <summary>Called before a scene's objects are thrown away, so that holders of scene state can let go.</summary>
		internal static event Action unloading;

		/// <summary>Deep copy of a scene object: children and components with their field values, placed at the root.</summary>
		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject;
			if (source == null) return original;
			GameObject copy = CloneTree(source, null);
			copy.name = source.name + "(Clone)";
			return copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent)
		{
			GameObject copy = new GameObject(source.name, parent);
			copy.SetActive(source.activeSelf);
			copy.layer = source.layer;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.eulerAngles = source.transform.eulerAngles;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
				cc.gameObject = copy;
				cc.started = false;
				copy.components.Add(cc);
			}
			foreach (Transform child in source.transform.children)
			{
				if (child.IsAlive) CloneTree(child.gameObject, copy.transform);
			}
			return copy;
		}

		internal static void DestroyAtEndOfFrame(Object obj)
		{
			if ((object)obj != null) pendingDestroy.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go == null)
			{
				obj.destroyed = true;
				return;
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			else roots.Remove(go);
			MarkDestroyed(go);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
		}

		/// <summary>Throws the current scene away and creates the root "MainScript" with the scene's MainScript, or the named MonoBehaviour.</summary>
		internal static MonoBehaviour LoadLevel(string name)
		{
			Type type = FindScriptType(name);
			if (type == null) throw new ArgumentException("no scene or MonoBehaviour named " + name);
			if (unloading != null) unloading();
			foreach (GameObject root in roots.ToArray()) MarkDestroyed(root);
			roots.Clear();
			pendingDestroy.Clear();
			loadedLevelName = name;
			pendingLevel = null;
			GameObject main = new GameObject(type.Name == "MainScript" ? "MainScript" : name);
			return (MonoBehaviour)main.AddComponent(type);
		}

		static Type FindScriptType(string name)
		{
			Assembly game = typeof(SceneGraph).Assembly;
			Type type = game.GetType(name + ".MainScript") ?? game.GetType(name);
			return type != null && typeof(MonoBehaviour).IsAssignableFrom(type) ? type : null;
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject root in roots.ToArray()) Collect(root, found);
			return found;
		}

		static void Collect(GameObject go, List<MonoBehaviour> found)
		{
			if (!go.IsAlive || !go.activeSelf) return;
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour mb && mb.IsAlive && mb.enabled) found.Add(mb);
			}
			foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, found);
		}

		/// <summary>Runs Start where it is due, on live and active behaviours.</summary>
		internal static void RunStarts()
		{
			foreach (MonoBehaviour mb in LiveBehaviours())
			{
				if (mb.started || !mb.IsAlive) continue;
				mb.started = true;
				Call(mb, "Start");
			}
		}

		/// <summary>One frame: Start where due, Update on every live and active behaviour, then OnGUI, then the end-of-frame destruction.</summary>
		internal static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			RunStarts();
			foreach (MonoBehaviour mb in LiveBehaviours())
			{
				if (mb.IsAlive && mb.started && mb.gameObject.activeInHierarchy && mb.enabled) Call(mb, "Update");
			}
			GUI.BeginFrame();
			foreach (MonoBehaviour mb in LiveBehaviours())
			{
				if (mb.IsAlive && mb.started) Call(mb, "OnGUI");
			}
			GUI.EndFrame();
			EndOfFrame();
		}

		internal static void EndOfFrame()
		{
			while (arrivals.Count > 0)
			{
				try
				{
					arrivals.Dequeue()();
				}
				catch (Exception e)
				{
					Debug.LogError(e);
				}
			}
			while (pendingDestroy.Count > 0)
			{
				Object[] list = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object obj in list) DestroyNow(obj);
			}
		}

		internal static void Call(MonoBehaviour mb, string method, params object[] args)
		{
			MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || m.GetParameters().Length != args.Length) return;
			try
			{
				m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				// エンジンと同じく、例外はログに出してフレームを続ける
				Debug.LogError(e.InnerException);
			}
		}

		internal static void Broadcast(string method, params object[] args)
		{
			foreach (MonoBehaviour mb in LiveBehaviours()) Call(mb, method, args);
		}
	}
}
