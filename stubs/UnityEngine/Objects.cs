// Stand-in for the Unity engine (not the real engine): objects, the object tree, components and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.All)]
	public sealed class ExecuteInEditMode : Attribute { }

	public class Object
	{
		internal string mName = "";
		internal bool mDestroyed;

		public virtual string name { get { return mName; } set { mName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.mDestroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return (an || bn) ? an == bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && mDestroyed); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object o) { Destroy(o, 0f); }
		public static void Destroy(Object o, float t) { if (!IsNull(o)) Host.ScheduleDestroy(o, Time.time + t); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone(original, new KeyValuePair<Vector3, Quaternion>(position, rotation));
		}
	}

	public class Component : Object
	{
		internal GameObject mGameObject;
		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
		public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }
		public bool active { get { return mGameObject.active; } set { mGameObject.active = value; } }
		public T GetComponent<T>() where T : class { return mGameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return mGameObject.GetComponentsInChildren<T>(); }
		public Rigidbody rigidbody { get { return mGameObject.rigidbody; } }
		public Renderer renderer { get { return mGameObject.renderer; } }
		public Collider collider { get { return mGameObject.collider; } }
		public GUIText guiText { get { return mGameObject.guiText; } }
		public GUITexture guiTexture { get { return mGameObject.guiTexture; } }
	}

	public class Behaviour : Component
	{
		internal bool mEnabled = true;
		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool mAwoken, mStarted;
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float mSeconds;
		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour mOwner;
		internal IEnumerator mRoutine;
		internal object mWait;
		internal float mResumeAt;
		internal int mSteppedFrame = -1;
		internal bool mDone;
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal bool mActiveSelf = true, mIsAsset;
		string mTag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			mName = name;
			Transform t = new Transform();
			t.mGameObject = this;
			mComponents.Add(t);
			Host.Register(this);
		}
		internal GameObject(string name, bool unregistered)
		{
			mName = name;
		}

		public Transform transform { get { return (Transform)mComponents[0]; } }
		public string tag { get { return mTag; } set { mTag = value; } }
		public bool activeSelf { get { return mActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.mParent)
					if (!t.gameObject.mActiveSelf)
						return false;
				return true;
			}
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			mActiveSelf = value;
			if (value && !mIsAsset)
				Host.AwakeTree(this);
		}
		public T GetComponent<T>() where T : class
		{
			foreach (Component c in mComponents)
				if (c is T && !c.mDestroyed)
					return c as T;
			return null;
		}
		public Component GetComponent(Type type)
		{
			foreach (Component c in mComponents)
				if (type.IsInstanceOfType(c) && !c.mDestroyed)
					return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in mComponents)
				if (c.GetType().Name == type && !c.mDestroyed)
					return c;
			return null;
		}
		public T[] GetComponents<T>() where T : class
		{
			List<T> found = new List<T>();
			foreach (Component c in mComponents)
				if (c is T && !c.mDestroyed)
					found.Add(c as T);
			return found.ToArray();
		}
		// Those of active objects in this tree, this one first.
		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> found = new List<T>();
			if (activeInHierarchy)
			{
				found.AddRange(GetComponents<T>());
				foreach (Transform c in transform.mChildren)
					found.AddRange(c.gameObject.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.mGameObject = this;
			mComponents.Add(c);
			if (!mIsAsset && c is MonoBehaviour && activeInHierarchy)
				Host.AwakeComponent((MonoBehaviour)c);
			return c;
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public void SendMessage(string method) { SendMessage(method, null); }
		public void SendMessage(string method, object value)
		{
			foreach (Component c in mComponents.ToArray())
				if (c is MonoBehaviour && !c.mDestroyed)
					Host.Call(c, method, value);
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split('/');
				foreach (GameObject g in Host.SceneObjects())
				{
					if (g.transform.mParent != null || g.name != parts[0])
						continue;
					Transform t = parts.Length == 1 ? g.transform : g.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
					if (t != null && t.gameObject.activeInHierarchy)
						return t.gameObject;
				}
				return null;
			}
			foreach (GameObject g in Host.SceneObjects())
				if (g.name == name && g.activeInHierarchy)
					return g;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject g in Host.SceneObjects())
				if (g.tag == tag && g.activeInHierarchy)
					found.Add(g);
			return found.ToArray();
		}
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		internal Transform mParent;
		internal readonly List<Transform> mChildren = new List<Transform>();
		internal Vector3 mLocalPosition;
		internal Quaternion mLocalRotation = Quaternion.identity;
		internal Vector3 mLocalScale = Vector3.one;

		/// <summary>
		/// Only world position and rotation are kept across a parent change here, so localScale
		/// stays as it was. Unity's parent setter also adjusts localScale to keep the world scale,
		/// so a scaled parent changes an object's size here but not in Unity.
		/// </summary>
		public Transform parent
		{
			get { return mParent; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (mParent != null) mParent.mChildren.Remove(this);
				mParent = value;
				if (value != null) value.mChildren.Add(this);
				position = p;
				rotation = r;
			}
		}
		public Transform GetChild(int i) { return mChildren[i]; }

		public Vector3 lossyScale { get { return mParent == null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale); } }
		public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }
		public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }
		public Vector3 localEulerAngles { get { return mLocalRotation.eulerAngles; } set { mLocalRotation = Quaternion.Euler(value); } }
		public Vector3 position
		{
			get { return mParent == null ? mLocalPosition : mParent.TransformPoint(mLocalPosition); }
			set { mLocalPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
			set { mLocalRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void LookAt(Vector3 point) { LookAt(point, Vector3.up); }
		public void LookAt(Vector3 point, Vector3 up)
		{
			if (point != position)
				rotation = Quaternion.LookRotation(point - position, up);
		}
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) mLocalRotation = mLocalRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void Translate(Vector3 v, Space relativeTo) { position += relativeTo == Space.Self ? TransformDirection(v) : v; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.mChildren)
					if (c.name == part && !c.mDestroyed)
					{
						next = c;
						break;
					}
				if (next == null)
					return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }
	}

	// Copies an object tree the way Instantiate does: the serialized state of each component,
	// with references into the original tree pointed into the copy.
	static class Cloner
	{
		public static Object Clone(Object original, KeyValuePair<Vector3, Quaternion>? placement)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> made = new List<GameObject>();
			GameObject copy = CopyTree(source, null, map, made);
			copy.mName = source.name + "(Clone)";
			if (placement.HasValue)
			{
				copy.transform.mLocalPosition = placement.Value.Key;
				copy.transform.mLocalRotation = placement.Value.Value;
			}
			else
			{
				copy.transform.mLocalPosition = source.transform.position;
				copy.transform.mLocalRotation = source.transform.rotation;
			}
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			foreach (GameObject g in made)
				Host.Register(g);
			Host.AwakeTree(copy);
			return original is GameObject ? (Object)copy : map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
		{
			GameObject dst = new GameObject(src.name, true);
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.mActiveSelf = src.mActiveSelf;
			made.Add(dst);
			map[src] = dst;
			foreach (Component c in src.mComponents)
			{
				if (c.mDestroyed)
					continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.mGameObject = dst;
				dst.mComponents.Add(n);
				map[c] = n;
			}
			Transform t = dst.transform, s = src.transform;
			t.mLocalPosition = s.mLocalPosition;
			t.mLocalRotation = s.mLocalRotation;
			t.mLocalScale = s.mLocalScale;
			t.mParent = parent;
			if (parent != null)
				parent.mChildren.Add(t);
			foreach (Transform c in s.mChildren)
				if (!c.mDestroyed)
					CopyTree(c.gameObject, t, map, made);
			return dst;
		}

		static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Namespace == "UnityEngine";
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized)
						continue;
					// Of user types, only public fields are copied here, and [SerializeField] is
					// ignored. Unity's Instantiate also copies private fields marked
					// [SerializeField], so such fields keep their default values in this stub's
					// clones.
					if (engine || f.IsPublic)
						f.SetValue(dst, CopyValue(f.GetValue(src), map));
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType)
				return value;
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(CopyValue(item, map));
				return copy;
			}
			if (value.GetType().IsSerializable)
			{
				object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(value.GetType());
				for (Type t = value.GetType(); t != null && t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(copy, CopyValue(f.GetValue(value), map));
				return copy;
			}
			return value;
		}
	}
}
