// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): Unity's null rule for destroyed objects, Instantiate copies, a
// transform hierarchy with world and local values, Find, SendMessage and Invoke. The frame loop
// that drives them is Player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Models Unity's object lifetime and scene graph on top of Player. Each new GameObject
	/// registers itself with Player as a root. Components live in a list on their object. Transform
	/// links parents and children and derives world values from local ones. Destroying, messages,
	/// Invoke and behaviour registration all go through Player.
	/// </summary>
	public class Object
	{
		string mName = "";
		internal bool destroyed;

		public virtual string name { get { return mName; } set { mName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0); }

		public static void Destroy(Object obj, float t)
		{
			if (!IsNull(obj)) Player.ScheduleDestroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject;
			// Unity also accepts a component here and returns that component's copy on a cloned
			// object; this stub throws for anything but a GameObject.
			if (go == null) throw new ArgumentException("Instantiate takes a GameObject here");
			return go.CloneTree();
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Player.AllSceneObjects(true))
			{
				foreach (Component c in go.components)
				{
					// Only components are tested, so typeof(GameObject) finds nothing here, while
					// Unity returns the active GameObjects for it.
					if (type.IsInstanceOfType(c)) found.Add(c);
				}
			}
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public Rigidbody rigidbody { get { return mGameObject.rigidbody; } }
		public ParticleEmitter particleEmitter { get { return mGameObject.GetComponent<ParticleEmitter>(); } }

		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }


		// Copies this component onto another object; fields are fixed up by GameObject.CloneTree.
		internal virtual Component CloneFor(GameObject owner)
		{
			// MemberwiseClone copies every field, private ones too, and leaves lists and arrays
			// shared with the original. Unity's Instantiate copies only serialized fields and
			// gives the copy its own collections.
			Component copy = (Component)MemberwiseClone();
			copy.mGameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Player.ScheduleInvoke(this, methodName, time);
		}

		internal override Component CloneFor(GameObject owner)
		{
			MonoBehaviour copy = (MonoBehaviour)base.CloneFor(owner);
			copy.awoken = false;
			copy.started = false;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		internal bool isPrefab;
		bool mActive = true;
		Transform mTransform;

		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			mTransform = new Transform();
			mTransform.mGameObject = this;
			components.Add(mTransform);
			Player.AddRoot(this);
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public bool activeSelf { get { return mActive; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = mTransform; t != null; t = t.parent)
				{
					if (!t.gameObject.mActive) return false;
				}
				return true;
			}
		}

		internal bool inScene
		{
			get { GameObject root = mTransform.root.gameObject; return !root.isPrefab && !root.destroyed; }
		}

		public void SetActive(bool value)
		{
			if (mActive == value) return;
			mActive = value;
			if (value && inScene) Player.Wake();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.mGameObject = this;
			components.Add(c);
			if (c is MonoBehaviour && inScene) Player.Register((MonoBehaviour)c, true);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
			{
				if (c is T && !c.destroyed) return c as T;
			}
			return null;
		}

		public T[] GetComponents<T>() where T : class
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
			{
				if (c is T && !c.destroyed) found.Add(c as T);
			}
			return found.ToArray();
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
			{
				if (c.GetType().Name == type && !c.destroyed) return c;
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : class
		{
			if (!activeInHierarchy) return null;
			T mine = GetComponent<T>();
			if (mine != null) return mine;
			foreach (Transform child in mTransform)
			{
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return null;
		}

		// Calls the named method, public or not, on every component of this object that has it.
		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		/// <summary>
		/// Unity reports an error by default when no component has the method, and sends nothing to
		/// inactive objects; this stub stays silent and never checks whether the object is active.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
			{
				if (c.destroyed) continue;
				MethodInfo m = Player.FindMethod(c.GetType(), methodName);
				if (m == null) continue;
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) m.Invoke(c, null);
				else if (ps.Length == 1) m.Invoke(c, new object[] { value });
			}
		}

		// Finds an active object in the scene by name, or by a path "a/b" that ends at it.
		public static GameObject Find(string name)
		{
			// Leading slashes are trimmed, so "/a/b" matches any b under an a. In Unity, a leading
			// slash requires a to have no parent.
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in Player.AllSceneObjects(true))
			{
				if (go.name != parts[parts.Length - 1]) continue;
				Transform t = go.transform;
				bool match = true;
				for (int i = parts.Length - 2; i >= 0 && match; i--)
				{
					t = t.parent;
					match = t != null && t.name == parts[i];
				}
				if (match) return go;
			}
			return null;
		}

		// Deep copy of this object's tree; references inside the tree point at the copies.
		internal GameObject CloneTree()
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyNode(this, null, map);
			copy.name = name + "(Clone)";
			foreach (Object o in map.Values)
			{
				if (o is Component && !(o is Transform)) FixReferences((Component)o, map);
			}
			if (copy.inScene) Player.RegisterTree(copy);
			return copy;
		}

		static GameObject CopyNode(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(src.name);
			dst.layer = src.layer;
			dst.mActive = src.mActive;
			map[src] = dst;
			map[src.transform] = dst.transform;
			if (parent != null) dst.transform.SetParentKeepLocal(parent);
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = c.CloneFor(dst);
				dst.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in src.transform)
			{
				CopyNode(child.gameObject, dst.transform, map);
			}
			return dst;
		}

		static void FixReferences(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					Object mapped;
					if (v is Object && map.TryGetValue((Object)v, out mapped)) f.SetValue(c, mapped);
				}
			}
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform mParent;
		readonly List<Transform> mChildren = new List<Transform>();

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return mParent; }
			set
			{
				// Only world position and rotation are kept across the reparenting; localScale is
				// left as it was, whereas Unity also adjusts it to keep the world scale.
				Vector3 p = position;
				Quaternion r = rotation;
				SetParentKeepLocal(value);
				position = p;
				rotation = r;
			}
		}

		internal void SetParentKeepLocal(Transform value)
		{
			if (mParent != null) mParent.mChildren.Remove(this);
			else Player.RemoveRoot(gameObject);
			mParent = value;
			if (mParent != null) mParent.mChildren.Add(this);
			else Player.AddRoot(gameObject);
		}

		internal void DetachChild(Transform child) { mChildren.Remove(child); }

		public Transform root { get { Transform t = this; while (t.mParent != null) t = t.mParent; return t; } }
		public int childCount { get { return mChildren.Count; } }
		public Transform GetChild(int index) { return mChildren[index]; }
		public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }

		public Vector3 lossyScale
		{
			get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); }
		}

		public Quaternion rotation
		{
			get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
			set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
			set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			return position + rotation * Vector3.Scale(lossyScale, p);
		}

		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
		}

		// Spins the object in place about a world axis; the angle is in radians.
		public void RotateAround(Vector3 axis, float angle)
		{
			rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation;
		}

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in t.mChildren)
				{
					if (child.name == part) { next = child; break; }
				}
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }
	}
}
