// Stand-in for the Unity engine (not Unity's code): the runtime that Unity's player would be, the scene's
// objects, the lifecycle calls, the frame loop, SendMessage, coroutines, Instantiate and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Engine drives the scene from the host's calls to Frame: it keeps the scene's objects and
	/// behaviours in lists, makes the Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable
	/// and OnDestroy calls itself, and steps coroutines on its own clock, so all timing follows the
	/// host's frames rather than Unity's player loop.
	/// </summary>
	internal static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
		static readonly List<AsyncOperation> activating = new List<AsyncOperation>();
		internal static int deferDepth;
		internal static bool creatingAsset;
		internal static bool inFrame;
		internal static string pendingScene;
		internal static string currentScene = "";

		internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed).ToList(); }

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			behaviours.Add(mb);
			if (deferDepth > 0) pendingAwake.Add(mb);
			else if (mb.gameObject.activeInHierarchy) Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken && mb.IsAlive)
			{
				mb.awoken = true;
				Messages.CallLifecycle(mb, "Awake");
			}
			if (mb.enabled && !mb.onEnableCalled && mb.IsAlive && mb.gameObject.activeInHierarchy)
			{
				mb.onEnableCalled = true;
				Messages.CallLifecycle(mb, "OnEnable");
			}
		}

		static void Sleep(MonoBehaviour mb)
		{
			if (!mb.onEnableCalled) return;
			mb.onEnableCalled = false;
			Messages.CallLifecycle(mb, "OnDisable");
		}

		// a builder or a clone is being set up: its Awake and OnEnable come after all its fields are set
		internal static void BeginDefer() { deferDepth++; }
		internal static void EndDefer()
		{
			if (--deferDepth > 0) return;
			List<MonoBehaviour> list = pendingAwake.ToList();
			pendingAwake.Clear();
			foreach (MonoBehaviour mb in list)
				if (mb.IsAlive && mb.gameObject.activeInHierarchy) Wake(mb);
		}

		internal static void ActivationChanged(GameObject go, List<MonoBehaviour> before)
		{
			if (deferDepth > 0) return;
			List<MonoBehaviour> after = go.LiveBehavioursActive();
			foreach (MonoBehaviour mb in before.Except(after).ToList())
			{
				Sleep(mb);
				Coroutines.StopAll(mb);
			}
			foreach (GameObject g in go.transform.SelfAndDescendants().ToList())
				if (g.activeInHierarchy)
					foreach (Component c in g.components.ToList())
						if (c is MonoBehaviour mb) Wake(mb);
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (deferDepth > 0 || !mb.awoken || !mb.IsAlive || !mb.gameObject.activeInHierarchy) return;
			if (mb.enabled) Wake(mb); else Sleep(mb);
		}

		/// <summary>
		/// Destruction happens at once here, with OnDisable and OnDestroy called on the spot,
		/// whereas Unity's Object.Destroy defers it until after the current Update loop; a
		/// destroyed object therefore drops out of SceneObjects within the same frame.
		/// </summary>
		internal static void Destroy(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (GameObject g in go.transform.SelfAndDescendants().ToList().AsEnumerable().Reverse())
				{
					foreach (Component c in g.components.ToList()) DestroyComponent(c);
					g.destroyed = true;
					objects.Remove(g);
				}
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			}
			else if (obj is Component comp)
			{
				// Destroying a Transform destroys its whole GameObject here, while Unity refuses
				// and logs an error telling the caller to destroy the game object instead.
				if (comp is Transform) { Destroy(comp.gameObject); return; }
				DestroyComponent(comp);
				comp.gameObject.components.Remove(comp);
			}
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				Sleep(mb);
				if (mb.awoken) Messages.CallLifecycle(mb, "OnDestroy");
				Coroutines.StopAll(mb);
				behaviours.Remove(mb);
				pendingAwake.Remove(mb);
			}
			c.destroyed = true;
		}

		// everything goes: used by the host between runs
		internal static void Clear()
		{
			foreach (GameObject g in objects.Where(o => o.transform.parent == null).ToList()) Destroy(g);
			objects.Clear();
			behaviours.Clear();
			pendingAwake.Clear();
			loading.Clear();
			activating.Clear();
			Coroutines.Clear();
			pendingScene = null;
			currentScene = "";
			deferDepth = 0;
		}

		internal static void LoadScene(string name)
		{
			if (!scenes.ContainsKey(name))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			// Outside a frame the scene loads immediately here, although Unity's
			// SceneManager.LoadScene completes in the next frame; inside a frame it is queued and
			// loaded once the frame's scripts have run.
			if (inFrame) { pendingScene = name; return; }
			DoLoadScene(name);
		}

		internal static event Action<string> SceneUnloading;
		internal static void SceneUnloadingClear() { SceneUnloading = null; }

		static void DoLoadScene(string name)
		{
			if (currentScene != "") SceneUnloading?.Invoke(currentScene);
			foreach (GameObject g in objects.Where(o => o.transform.parent == null && !o.keepOnLoad).ToList()) Destroy(g);
			currentScene = name;
			BeginDefer();
			try { scenes[name](); }
			finally { EndDefer(); }
			Debug.Log("scene loaded: " + name);
		}

		static List<MonoBehaviour> Running()
		{
			return behaviours.Where(mb => mb.IsAlive && mb.enabled && mb.awoken && mb.gameObject.activeInHierarchy).ToList();
		}

		static void Each(string message, bool startedOnly)
		{
			foreach (MonoBehaviour mb in Running())
				if (mb.IsAlive && mb.enabled && mb.gameObject.activeInHierarchy && (!startedOnly || mb.started) && Messages.Has(mb.GetType(), message))
					Messages.CallLifecycle(mb, message);
		}

		internal static void Frame()
		{
			inFrame = true;
			try
			{
				Web.WaitForRequests();
				Time.frameCount++;
				Input.BeginFrame();
				foreach (MonoBehaviour mb in Running())
				{
					if (mb.started || !mb.IsAlive || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
					mb.started = true;
					Messages.CallLifecycle(mb, "Start");
				}
				Each("Update", true);
				Coroutines.Tick(false);
				Each("LateUpdate", true);
				GUI.BeginPass();
				// OnGUI runs once per frame here, while Unity calls it at least twice per frame,
				// for layout and repaint, and again for each input event.
				Each("OnGUI", false);
				GUI.EndPass();
				Coroutines.Tick(true);
				Input.EndFrame();
				Time.Advance();
				foreach (AsyncOperation op in loading.ToList())
				{
					// Progress climbs by a fixed 0.3 per frame up to 0.9 whatever the work, e.g.
					// 0.3, 0.6, then 0.9 on the third frame, when activation can begin; Unity's
					// progress reflects actual loading.
					op.progress = Mathf.Min(op.progress + 0.3f, 0.9f);
					if (op.progress >= 0.9f && op.allowSceneActivation && pendingScene == null)
					{
						loading.Remove(op);
						activating.Add(op);
						pendingScene = op.sceneName;
					}
				}
			}
			finally { inFrame = false; }
			if (pendingScene != null)
			{
				string s = pendingScene;
				pendingScene = null;
				DoLoadScene(s);
				foreach (AsyncOperation op in activating) { op.progress = 1f; op.isDone = true; }
				activating.Clear();
			}
		}
	}

	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();
		internal static readonly object NoMethod = new object();

		static MethodInfo[] Methods(Type t, string name)
		{
			if (cache.TryGetValue((t, name), out MethodInfo[] found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type b = t; b != null && b != typeof(MonoBehaviour); b = b.BaseType)
				list.AddRange(b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition && !list.Any(x => x.GetBaseDefinition() == m.GetBaseDefinition())));
			found = list.ToArray();
			cache[(t, name)] = found;
			return found;
		}

		internal static bool Has(Type t, string name) { return Methods(t, name).Length > 0; }

		static MethodInfo Pick(Type t, string name, object arg, bool hasArg)
		{
			MethodInfo[] ms = Methods(t, name);
			if (hasArg)
			{
				MethodInfo one = ms.FirstOrDefault(m => m.GetParameters().Length == 1 && (arg == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)));
				if (one != null) return one;
			}
			return ms.FirstOrDefault(m => m.GetParameters().Length == 0) ?? ms.FirstOrDefault();
		}

		internal static object Invoke(Component target, string name, object arg, bool hasArg)
		{
			MethodInfo m = Pick(target.GetType(), name, arg, hasArg);
			if (m == null) return NoMethod;
			object[] args = new object[0];
			if (m.GetParameters().Length == 1)
			{
				// as Unity: a send without an argument calls no method that needs one
				if (!hasArg) { Debug.LogError("Failed to call function " + name + " of class " + target.GetType().Name + ": it requires 1 parameter and none was given"); return NoMethod; }
				Type pt = m.GetParameters()[0].ParameterType;
				args = new[] { arg == null || pt.IsInstanceOfType(arg) ? arg : (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
			}
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); return null; }
		}

		internal static void CallLifecycle(MonoBehaviour mb, string name)
		{
			if (!Has(mb.GetType(), name)) return;
			object r = Invoke(mb, name, null, false);
			if (r is IEnumerator e) Coroutines.Start(mb, e);
		}

		internal static void Send(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
		{
			int receivers = 0;
			if (go.activeInHierarchy)
			{
				foreach (Component c in go.components.ToList())
				{
					if (!(c is MonoBehaviour mb) || !mb.IsAlive || !Has(c.GetType(), name)) continue;
					receivers++;
					object r = Invoke(mb, name, arg, hasArg);
					if (r is IEnumerator e) Coroutines.Start(mb, e);
				}
			}
			if (receivers == 0 && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal IEnumerator root;
		internal bool done;
		internal Func<bool> ready;
		internal bool endOfFrame;
	}

	internal static class Coroutines
	{
		static readonly List<Coroutine> running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, root = routine };
			if (routine == null) { co.done = true; return co; }
			if (!owner.IsAlive || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				co.done = true;
				return co;
			}
			co.stack.Push(routine);
			running.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			while (true)
			{
				if (co.stack.Count == 0) { co.done = true; running.Remove(co); return; }
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); co.done = true; running.Remove(co); return; }
				if (!more) { co.stack.Pop(); continue; }
				object cur = top.Current;
				co.endOfFrame = false;
				if (cur is IEnumerator nested) { co.stack.Push(nested); continue; }
				int frame = Time.frameCount;
				if (cur is WaitForSeconds w) { float until = Time.time + w.seconds; co.ready = () => Time.time >= until; }
				else if (cur is WaitForEndOfFrame) { co.endOfFrame = true; co.ready = () => true; }
				else if (cur is Coroutine other) co.ready = () => other.done;
				else if (cur is WWW www) co.ready = () => www.isDone;
				else if (cur is AsyncOperation op) co.ready = () => op.isDone;
				else co.ready = () => Time.frameCount > frame;
				return;
			}
		}

		internal static void Tick(bool endOfFrame)
		{
			foreach (Coroutine co in running.ToList())
			{
				if (co.done || !running.Contains(co)) continue;
				if (!co.owner.IsAlive) { running.Remove(co); co.done = true; continue; }
				if (co.endOfFrame != endOfFrame && co.endOfFrame) continue;
				if (co.ready()) Step(co);
			}
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine co in running.Where(c => c.owner == owner).ToList()) { co.done = true; running.Remove(co); }
		}

		internal static void Clear() { running.Clear(); }
	}

	// Instantiate: clones a GameObject tree with its components and their serialized fields, as Unity does
	internal static class Cloner
	{
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				Object copy = original.CloneObject();
				copy.name = original.name + "(Clone)";
				copy.destroyed = false;
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<(Component, Component)> pairs = new List<(Component, Component)>();
			bool asset = Engine.creatingAsset;
			Engine.creatingAsset = false;
			Engine.BeginDefer();
			GameObject root;
			try
			{
				root = CloneTree(srcGo, null, map, pairs);
				root.name = srcGo.name + "(Clone)";
				if (position.HasValue) root.transform.position = position.Value;
				if (rotation.HasValue) root.transform.rotation = rotation.Value;
				foreach ((Component src, Component dst) in pairs) Serializer.CopyFields(src, dst, map);
			}
			finally
			{
				Engine.creatingAsset = asset;
				Engine.EndDefer();
			}
			return original is Component c ? (Object)map[c] : root;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			GameObject dst = new GameObject(src.name);
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.activeSelfFlag = src.activeSelfFlag;
			if (parent != null) dst.transform.SetParent(parent, false);
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			map[src] = dst;
			map[src.transform] = dst.transform;
			foreach (Component c in src.components.ToList())
			{
				if (c is Transform) continue;
				Component n = dst.AddComponent(c.GetType());
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (Transform child in src.transform.children.ToList()) CloneTree(child.gameObject, dst.transform, map, pairs);
			return dst;
		}
	}
}
