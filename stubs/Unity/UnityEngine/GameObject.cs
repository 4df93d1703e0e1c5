// Stands in for UnityEngine.GameObject: a named node holding components, its transform, the
// active flag, component lookup and SendMessage.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal bool mActiveSelf = true;
		internal bool mAsset;
		readonly Transform mTransform;

		/// <summary>
		/// Any int is kept here, while Unity accepts only layers 0 to 31 and logs an error for any
		/// other value.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			mAsset = !inScene;
			mTransform = new Transform();
			Attach(mTransform);
			if (inScene)
				Player.AddRoot(this);
		}

		/// <summary>In a loaded scene, not part of a view held by Resources.</summary>
		internal bool inScene
		{
			get
			{
				Transform parent = mTransform.parent;
				return parent == null ? !mAsset && !mDestroyed : parent.gameObject.inScene;
			}
		}

		public Transform transform
		{
			get { return mTransform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return mActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (!mActiveSelf || mDestroyed)
					return false;
				Transform parent = mTransform.parent;
				return parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (mActiveSelf == value)
				return;
			mActiveSelf = value;
			Player.Refresh(this);
		}

		internal void Attach(Component c)
		{
			c.mGameObject = this;
			mComponents.Add(c);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			Player.Refresh(this);
			return c;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in mComponents)
			{
				if (type.IsInstanceOfType(c) && !c.mDestroyed)
					return c;
			}
			return null;
		}

		/// <summary>The first active component of the type on this object or below, depth first.</summary>
		public T GetComponentInChildren<T>()
		{
			List<T> list = new List<T>();
			GetComponentsInChildren(false, list);
			return list.Count > 0 ? list[0] : default(T);
		}

		/// <summary>The active object of the name ("Name", or a path "Root/Child") in the scene.</summary>
		public static GameObject Find(string name)
		{
			if (name.IndexOf('/') >= 0)
			{
				GameObject go = Player.Find(name);
				return go != null && go.activeInHierarchy ? go : null;
			}
			return Player.FindByName(name);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			GetComponentsInChildren(includeInactive, list);
			return list.ToArray();
		}

		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
		{
			result.Clear();
			Collect(this, includeInactive, result);
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> result)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			foreach (Component c in go.mComponents)
			{
				if (c is T && !c.mDestroyed)
					result.Add((T)(object)c);
			}
			foreach (Transform child in go.mTransform)
				Collect(child.gameObject, includeInactive, result);
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			// As in the engine, an inactive object gets no messages.
			bool received = false;
			foreach (Component c in mComponents.ToArray())
			{
				if (c is MonoBehaviour && !c.mDestroyed && activeInHierarchy)
					received |= Player.CallMessage((MonoBehaviour)c, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}
	}
}
