// Stands in for the engine's player loop (no Unity type of its own): the scene (root objects
// and their trees), the life cycle of scripts (Awake, OnEnable, Start before the first
// Update, FixedUpdate and Update each frame, OnDisable, OnDestroy) called by name, coroutines, Invoke,
// delayed Destroy, the log, and the two ends a person would use: the screen as a text
// listing of the active objects and a click on an object by its path.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

namespace StandIn
{
	public static class Player
	{
		class PendingCall
		{
			public MonoBehaviour owner;
			public string method;
			public float at;
			public float repeat;
		}

		class PendingDestroy
		{
			public Object target;
			public float at;
		}

		static readonly List<GameObject> sRoots = new List<GameObject>();
		static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		static readonly List<PendingCall> sInvokes = new List<PendingCall>();
		static readonly List<PendingDestroy> sDestroys = new List<PendingDestroy>();
		static readonly List<Assembly> sAssemblies = new List<Assembly>();
		static readonly Dictionary<string, Type> sTypes = new Dictionary<string, Type>();

		/// <summary>The folder Resources.Load reads.</summary>
		public static string ResourcesRoot = "Resources";
		/// <summary>Application.persistentDataPath: the folder the game writes to.</summary>
		public static string DataPath = "data";
		/// <summary>Where Debug.Log lines go (null: nowhere).</summary>
		public static TextWriter Log = Console.Out;
		/// <summary>Every error logged and every exception a script threw.</summary>
		public static readonly List<string> Errors = new List<string>();

		/// <summary>Starts an empty scene: no objects, clock at zero.</summary>
		public static void Boot(string resourcesRoot, string dataPath, params Assembly[] gameAssemblies)
		{
			foreach (GameObject root in sRoots.ToArray())
				DestroyNow(root);
			sRoots.Clear();
			sCoroutines.Clear();
			sInvokes.Clear();
			sDestroys.Clear();
			Errors.Clear();
			Resources.Clear();
			sAssemblies.Clear();
			sAssemblies.AddRange(gameAssemblies);
			sTypes.Clear();
			ResourcesRoot = resourcesRoot;
			DataPath = dataPath;
			Directory.CreateDirectory(dataPath);
			Time.time = 0f;
			Time.deltaTime = 0f;
			Time.unscaledDeltaTime = 0f;
			Time.frameCount = 0;
		}

		/// <summary>Puts a copy of a view into the scene under the view's own name, as a scene would hold it.</summary>
		public static GameObject LoadRoot(string viewPath)
		{
			GameObject view = Resources.Load(viewPath) as GameObject;
			if (view == null)
				throw new FileNotFoundException("no view " + viewPath + " under " + ResourcesRoot);
			GameObject root = (GameObject)Object.Instantiate(view);
			root.name = view.name;
			return root;
		}

		/// <summary>One frame: Start for new scripts, FixedUpdate and Update, coroutines, Invoke, then pending Destroy.</summary>
		public static void Frame(float deltaTime)
		{
			Time.unscaledDeltaTime = deltaTime;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += deltaTime;
			Time.frameCount++;
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject root in sRoots.ToArray())
			{
				List<MonoBehaviour> part = new List<MonoBehaviour>();
				root.GetComponentsInChildren(false, part);
				live.AddRange(part);
			}
			foreach (MonoBehaviour b in live)
			{
				if (b.isActiveAndEnabled && !b.mStarted)
				{
					b.mStarted = true;
					IEnumerator routine = CallMethod(b, "Start", null) as IEnumerator;
					if (routine != null)
						StartCoroutine(b, routine, "Start");
				}
			}
			foreach (MonoBehaviour b in live)
			{
				if (b.isActiveAndEnabled && b.mStarted)
				{
					CallMethod(b, "FixedUpdate", null);
					CallMethod(b, "Update", null);
				}
			}
			foreach (Coroutine c in sCoroutines.ToArray())
			{
				if (c.mDone)
					continue;
				if (!c.mOwner || !c.mOwner.gameObject.activeInHierarchy)
					c.mDone = true;
				else if (c.mYieldFrame < Time.frameCount && c.Ready)
					c.Step();
			}
			sCoroutines.RemoveAll(c => c.mDone);
			foreach (PendingCall call in sInvokes.ToArray())
			{
				if (call.at > Time.time)
					continue;
				// A repeating call stays pending for its next time, so the method may cancel it.
				if (call.repeat > 0)
					call.at += call.repeat;
				else
					sInvokes.Remove(call);
				if (call.owner)
					CallMethod(call.owner, call.method, null);
			}
			foreach (PendingDestroy d in sDestroys.ToArray())
			{
				if (d.at > Time.time)
					continue;
				sDestroys.Remove(d);
				DestroyNow(d.target);
			}
		}

		/// <summary>Runs frames on the wall clock for the given seconds.</summary>
		public static void RunFor(float seconds)
		{
			RunUntil(() => false, seconds);
		}

		/// <summary>Runs frames on the wall clock until the condition holds or the time is up; tells which.</summary>
		public static bool RunUntil(Func<bool> condition, float timeoutSeconds)
		{
			Stopwatch clock = Stopwatch.StartNew();
			double last = 0;
			while (!condition())
			{
				if (clock.Elapsed.TotalSeconds >= timeoutSeconds)
					return false;
				Thread.Sleep(15);
				double now = clock.Elapsed.TotalSeconds;
				Frame((float)(now - last));
				last = now;
			}
			return true;
		}

		/// <summary>The screen: each active object by depth, with what its widgets show; widgets at alpha 0 are left out.</summary>
		public static string Screen()
		{
			StringBuilder sb = new StringBuilder();
			foreach (GameObject root in sRoots.ToArray())
				Describe(root, 0, sb);
			return sb.ToString();
		}

		static void Describe(GameObject go, int depth, StringBuilder sb)
		{
			if (!go.activeInHierarchy)
				return;
			// a widget faded out to alpha 0 is not seen, nor the widgets it holds
			UIWidget widget = go.GetComponent<UIWidget>();
			if (widget != null && widget.enabled && widget.alpha <= 0f)
				return;
			sb.Append(' ', depth * 2).Append(go.name);
			foreach (Component c in go.mComponents)
			{
				Behaviour b = c as Behaviour;
				string shown = b != null && b.enabled ? c.Describe() : null;
				if (shown != null)
					sb.Append("  [").Append(shown).Append(']');
			}
			sb.AppendLine();
			foreach (Transform child in go.transform)
				Describe(child.gameObject, depth + 1, sb);
		}

		/// <summary>The object at a path of names from a root ("Root/Panel/Button"), or null. Of several
		/// active children of one name, "Name#n" is the n-th as the screen lists them (from 1); plain "Name" the first.</summary>
		public static GameObject Find(string path)
		{
			string[] parts = path.Split('/');
			foreach (GameObject root in sRoots)
			{
				if (root.name != parts[0])
					continue;
				Transform t = root.transform;
				for (int i = 1; i < parts.Length && t != null; i++)
					t = Child(t, parts[i]);
				if (t != null)
					return t.gameObject;
			}
			return null;
		}

		static Transform Child(Transform parent, string part)
		{
			int hash = part.LastIndexOf('#');
			int n;
			if (hash < 0 || !int.TryParse(part.Substring(hash + 1), out n))
				return parent.Find(part);
			foreach (Transform child in parent)
				if (child.gameObject.activeSelf && child.name == part.Substring(0, hash) && --n == 0)
					return child;
			return null;
		}

		static GameObject FindActive(string path)
		{
			GameObject go = Find(path);
			if (go == null || !go.activeInHierarchy)
				throw new ArgumentException("no active object " + path);
			return go;
		}

		/// <summary>A click as NGUI's camera delivers it: OnPress(true), OnPress(false), OnClick to the object's scripts.</summary>
		public static void Click(string path)
		{
			GameObject go = FindActive(path);
			go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>Typing into the input on the object at the path: its value becomes the text.</summary>
		public static void Type(string path, string text)
		{
			GameObject go = FindActive(path);
			UIInput input = go.GetComponent<UIInput>();
			if (input == null)
				throw new ArgumentException("no input on " + path);
			input.value = text;
		}

		internal static void AddRoot(GameObject go)
		{
			if (!sRoots.Contains(go))
				sRoots.Add(go);
		}

		internal static void RemoveRoot(GameObject go)
		{
			sRoots.Remove(go);
		}

		/// <summary>Brings the scripts of a tree in line with its active state: Awake, OnEnable, OnDisable.</summary>
		internal static void Refresh(GameObject go)
		{
			foreach (Component c in go.mComponents.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.mDestroyed)
					continue;
				bool live = go.inScene && go.activeInHierarchy;
				if (live && !b.mAwoken)
				{
					b.mAwoken = true;
					CallMethod(b, "Awake", null);
					live = go.inScene && go.activeInHierarchy;
				}
				bool on = live && b.enabled && !b.mDestroyed;
				if (on && !b.mOnEnableCalled)
				{
					b.mOnEnableCalled = true;
					CallMethod(b, "OnEnable", null);
				}
				else if (!on && b.mOnEnableCalled)
				{
					b.mOnEnableCalled = false;
					CallMethod(b, "OnDisable", null);
				}
				if (!live)
					StopCoroutines(b, null);
			}
			foreach (Transform child in go.transform)
				Refresh(child.gameObject);
		}

		static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			MethodInfo other = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length > 1)
						continue;
					if (m.GetParameters().Length == argCount)
						return m;
					other = other ?? m;
				}
			}
			return other;
		}

		/// <summary>Calls a script's method by name (any access), with one argument if it takes one; logs what it throws.</summary>
		internal static object CallMethod(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = FindMethod(b.GetType(), name, arg == null ? 0 : 1);
			return m == null ? null : Call(b, m, arg);
		}

		/// <summary>SendMessage to one script; tells whether it has the method.</summary>
		internal static bool CallMessage(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = FindMethod(b.GetType(), name, arg == null ? 0 : 1);
			if (m == null)
				return false;
			Call(b, m, arg);
			return true;
		}

		static object Call(MonoBehaviour b, MethodInfo m, object arg)
		{
			try
			{
				return m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine(owner, routine, methodName);
			sCoroutines.Add(c);
			c.Step();
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine c in sCoroutines)
			{
				if (c.mOwner == owner && (methodName == null || c.mMethodName == methodName))
					c.mDone = true;
			}
		}

		internal static void Invoke(MonoBehaviour owner, string methodName, float time)
		{
			sInvokes.Add(new PendingCall { owner = owner, method = methodName, at = Time.time + time });
		}

		internal static void InvokeRepeating(MonoBehaviour owner, string methodName, float time, float repeatRate)
		{
			sInvokes.Add(new PendingCall { owner = owner, method = methodName, at = Time.time + time, repeat = repeatRate });
		}

		/// <summary>Drops the owner's pending Invoke calls of the method (every method when null).</summary>
		internal static void CancelInvoke(MonoBehaviour owner, string methodName)
		{
			sInvokes.RemoveAll(c => c.owner == owner && (methodName == null || c.method == methodName));
		}

		/// <summary>The first active object of the name in any root, depth first, or null.</summary>
		internal static GameObject FindByName(string name)
		{
			foreach (GameObject root in sRoots)
			{
				GameObject found = FindByName(root, name);
				if (found != null)
					return found;
			}
			return null;
		}

		static GameObject FindByName(GameObject go, string name)
		{
			if (!go.activeInHierarchy)
				return null;
			if (go.name == name)
				return go;
			foreach (Transform child in go.transform)
			{
				GameObject found = FindByName(child.gameObject, name);
				if (found != null)
					return found;
			}
			return null;
		}

		internal static void Destroy(Object target, float time)
		{
			if (target)
				sDestroys.Add(new PendingDestroy { target = target, at = Time.time + time });
		}

		static void DestroyNow(Object target)
		{
			if (!target)
				return;
			GameObject go = target as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform)
					DestroyNow(child.gameObject);
				foreach (Component c in go.mComponents.ToArray())
					DestroyComponent(c);
				if (go.transform.parent != null)
					go.transform.parent.mChildren.Remove(go.transform);
				sRoots.Remove(go);
				go.mDestroyed = true;
				return;
			}
			Component comp = target as Component;
			if (comp == null)
			{
				// an asset (a texture, a material): gone from now on
				target.mDestroyed = true;
				return;
			}
			DestroyComponent(comp);
			comp.gameObject.mComponents.Remove(comp);
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				if (b.mOnEnableCalled)
				{
					b.mOnEnableCalled = false;
					CallMethod(b, "OnDisable", null);
				}
				if (b.mAwoken)
					CallMethod(b, "OnDestroy", null);
				StopCoroutines(b, null);
			}
			c.mDestroyed = true;
		}

		/// <summary>A type of a component named in a view: the game's assemblies first, then every loaded one.</summary>
		internal static Type FindType(string name)
		{
			Type type;
			if (sTypes.TryGetValue(name, out type))
				return type;
			List<Assembly> assemblies = new List<Assembly>(sAssemblies);
			assemblies.Add(typeof(Player).Assembly);
			assemblies.AddRange(AppDomain.CurrentDomain.GetAssemblies());
			foreach (Assembly a in assemblies)
			{
				type = a.GetType(name);
				if (type != null)
					break;
			}
			if (type == null)
				throw new TypeLoadException("no component type " + name);
			sTypes[name] = type;
			return type;
		}

		internal static void WriteLog(string level, object message)
		{
			string line = "[" + level + "] " + message;
			lock (Errors)
			{
				if (level == "error")
					Errors.Add(line);
			}
			TextWriter log = Log;
			if (log != null)
				log.WriteLine(line);
		}
	}
}
