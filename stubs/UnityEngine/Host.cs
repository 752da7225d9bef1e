// Stand-in for the Unity engine (not the real engine): the frame loop, scenes and messages.
// The host registers a builder for each build index, loads a level and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		static readonly Dictionary<int, Action> sBuilders = new Dictionary<int, Action>();
		static readonly List<GameObject> sObjects = new List<GameObject>();
		static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> sDestroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();
		static readonly List<KeyValuePair<GameObject, GameObject>> sExits = new List<KeyValuePair<GameObject, GameObject>>();
		static bool sBuilding;
		internal static int sPendingLevel = -1;

		// What OnGUI drew in the last frame.
		public static readonly List<DrawnItem> Drawn = new List<DrawnItem>();
		// Where Debug.Log and the host's own reports go.
		public static Action<string> Output = Console.WriteLine;
		// Called at the start of each frame, for plug-ins that bring in what arrived from outside.
		public static event Action BeforeFrame;

		public static void RegisterScene(int index, Action builder) { sBuilders[index] = builder; }

		// Drops every object, coroutine and pending load, and resets time and input.
		public static void Reset()
		{
			foreach (GameObject g in sObjects.ToArray())
				MarkDestroyed(g);
			sObjects.Clear();
			sCoroutines.Clear();
			sDestroys.Clear();
			sExits.Clear();
			sPendingLevel = -1;
			Time.time = 0;
			Time.frameCount = 0;
			Input.sHeld = Input.sDown = Input.sUp = Input.sMoved = false;
			Input.sKeysDown.Clear();
		}

		// Builds scene index now: every object of the scene before is dropped first.
		public static void LoadLevel(int index)
		{
			Action builder;
			sPendingLevel = -1;
			if (!sBuilders.TryGetValue(index, out builder))
			{
				Output("level " + index + " has no scene builder");
				return;
			}
			foreach (GameObject g in sObjects.ToArray())
				DestroyNow(g);
			Application.loadedLevel = index;
			Output("level " + index + " loaded");
			sBuilding = true;
			List<GameObject> before = new List<GameObject>(sObjects);
			try
			{
				builder();
			}
			finally
			{
				sBuilding = false;
			}
			foreach (GameObject g in sObjects.ToArray())
				if (!before.Contains(g) && g.transform.mParent == null)
					AwakeTree(g);
		}

		// Marks a built object and its children as an asset (a prefab): not in the scene, never run.
		public static GameObject Prefab(GameObject g)
		{
			g.mIsAsset = true;
			sObjects.Remove(g);
			foreach (Transform c in g.transform.mChildren)
				Prefab(c.gameObject);
			return g;
		}

		public static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject g in sObjects.ToArray())
				if (!g.mDestroyed)
					yield return g;
		}

		internal static void Register(GameObject g) { sObjects.Add(g); }

		internal static void AwakeTree(GameObject g)
		{
			if (sBuilding || g.mIsAsset || !g.activeInHierarchy)
				return;
			foreach (Component c in g.mComponents.ToArray())
				if (c is MonoBehaviour)
					AwakeComponent((MonoBehaviour)c);
			foreach (Transform t in g.transform.mChildren.ToArray())
				AwakeTree(t.gameObject);
		}
		internal static void AwakeComponent(MonoBehaviour b)
		{
			if (sBuilding || b.mAwoken || b.mDestroyed)
				return;
			b.mAwoken = true;
			Call(b, "Awake", null);
		}

		// Calls a message method found by name in the class or its bases, private ones included.
		public static object Call(Component c, string method, object arg)
		{
			string key = c.GetType().FullName + ":" + method;
			MethodInfo m;
			if (!sMethods.TryGetValue(key, out m))
			{
				for (Type t = c.GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (candidate.Name == method && candidate.GetParameters().Length <= 1)
						{
							m = candidate;
							break;
						}
				sMethods[key] = m;
			}
			if (m == null)
				return null;
			object result;
			try
			{
				result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Output("exception in " + c.GetType().Name + "." + method + ": " + e.InnerException);
				return null;
			}
			if (result is IEnumerator && c is MonoBehaviour)
				StartCoroutine((MonoBehaviour)c, (IEnumerator)result);
			return result;
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			foreach (GameObject g in SceneObjects())
			{
				if (!g.activeInHierarchy)
					continue;
				foreach (Component c in g.mComponents.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && b.mAwoken && b.mEnabled && !b.mDestroyed && g.activeInHierarchy)
						yield return b;
				}
			}
		}
		static void RunStarts()
		{
			foreach (MonoBehaviour b in Running())
				if (!b.mStarted)
				{
					b.mStarted = true;
					Call(b, "Start", null);
				}
		}
		static void Each(string method)
		{
			foreach (MonoBehaviour b in Running())
				if (b.mStarted)
					Call(b, method, null);
		}

		// Runs one frame of the fixed step: Start, FixedUpdate, Update, coroutines, LateUpdate, OnGUI,
		// end of frame, destroys, then a level load asked for in the frame.
		public static void Frame()
		{
			if (BeforeFrame != null)
				BeforeFrame();
			Time.frameCount++;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += Time.fixedDeltaTime;
			RunStarts();
			Each("FixedUpdate");
			KeyValuePair<GameObject, GameObject>[] exits = sExits.ToArray();
			sExits.Clear();
			foreach (KeyValuePair<GameObject, GameObject> e in exits)
				if (!e.Key.mDestroyed && !e.Value.mDestroyed)
					Collide("OnCollisionExit", e.Key, e.Value);
			RunStarts();
			Each("Update");
			ResumeCoroutines(false);
			Each("LateUpdate");
			Drawn.Clear();
			foreach (MonoBehaviour b in Running())
				if (b.mStarted)
				{
					GUI.matrix = Matrix4x4.identity;
					Call(b, "OnGUI", null);
				}
			ResumeCoroutines(true);
			foreach (KeyValuePair<Object, float> d in sDestroys.ToArray())
				if (d.Value <= Time.time)
				{
					sDestroys.Remove(d);
					DestroyNow(d.Key);
				}
			Input.sDown = Input.sUp = Input.sMoved = false;
			Input.sDelta = Vector2.zero;
			Input.sKeysDown.Clear();
			if (sPendingLevel >= 0)
				LoadLevel(sPendingLevel);
		}
		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++)
				Frame();
		}

		// Input for the next frame.
		public static void PointerDown(Vector2 p) { Input.mousePosition = p; Input.sHeld = Input.sDown = true; }
		public static void PointerMove(Vector2 p)
		{
			Input.sDelta += p - (Vector2)Input.mousePosition;
			Input.mousePosition = p;
			Input.sMoved = true;
		}
		public static void PointerUp(Vector2 p) { Input.mousePosition = p; Input.sHeld = false; Input.sUp = true; }
		public static void Key(KeyCode k) { Input.sKeysDown.Add(k); }

		// The engine's contact report: both objects get OnCollisionEnter, and OnCollisionExit on the next frame,
		// or OnTriggerEnter where either is a trigger.
		public static void Contact(GameObject a, GameObject b)
		{
			Collider ca = a.collider, cb = b.collider;
			bool trigger = (ca != null && ca.isTrigger) || (cb != null && cb.isTrigger);
			if (trigger)
			{
				a.SendMessage("OnTriggerEnter", cb);
				b.SendMessage("OnTriggerEnter", ca);
			}
			else
			{
				Collide("OnCollisionEnter", a, b);
				sExits.Add(new KeyValuePair<GameObject, GameObject>(a, b));
			}
		}
		// Both objects get the collision message, each with the other's collider.
		static void Collide(string message, GameObject a, GameObject b)
		{
			a.SendMessage(message, new Collision { collider = b.collider });
			b.SendMessage(message, new Collision { collider = a.collider });
		}
		// The engine's report that everything has come to rest.
		public static void AllAtRest()
		{
			foreach (GameObject g in SceneObjects())
			{
				Rigidbody r = g.rigidbody;
				if (r != null)
					r.velocity = r.angularVelocity = Vector3.zero;
			}
		}

		internal static void ScheduleDestroy(Object o, float at) { sDestroys.Add(new KeyValuePair<Object, float>(o, at)); }
		internal static void DestroyNow(Object o)
		{
			Component c = o as Component;
			if (c != null)
			{
				c.mGameObject.mComponents.Remove(c);
				c.mDestroyed = true;
				return;
			}
			GameObject g = o as GameObject;
			if (g == null)
			{
				o.mDestroyed = true;
				return;
			}
			if (g.transform.mParent != null)
				g.transform.mParent.mChildren.Remove(g.transform);
			MarkDestroyed(g);
		}
		static void MarkDestroyed(GameObject g)
		{
			g.mDestroyed = true;
			sObjects.Remove(g);
			foreach (Component c in g.mComponents)
				c.mDestroyed = true;
			foreach (Transform t in g.transform.mChildren.ToArray())
				MarkDestroyed(t.gameObject);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { mOwner = owner, mRoutine = routine };
			Step(c);
			if (!c.mDone)
				sCoroutines.Add(c);
			return c;
		}
		static void Step(Coroutine c)
		{
			c.mSteppedFrame = Time.frameCount;
			if (!c.mRoutine.MoveNext())
			{
				c.mDone = true;
				return;
			}
			c.mWait = c.mRoutine.Current;
			if (c.mWait is WaitForSeconds)
				c.mResumeAt = Time.time + ((WaitForSeconds)c.mWait).mSeconds;
			else if (c.mWait is IEnumerator)
				c.mWait = StartCoroutine(c.mOwner, (IEnumerator)c.mWait);
		}
		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in sCoroutines.ToArray())
			{
				if (c.mOwner.mDestroyed || !c.mOwner.gameObject.activeInHierarchy)
				{
					sCoroutines.Remove(c);
					continue;
				}
				if ((c.mWait is WaitForEndOfFrame) != endOfFrame)
					continue;
				if (!endOfFrame && c.mSteppedFrame == Time.frameCount)
					continue;
				if (c.mWait is WaitForSeconds && Time.time < c.mResumeAt)
					continue;
				if (c.mWait is Coroutine && !((Coroutine)c.mWait).mDone)
					continue;
				Step(c);
				if (c.mDone)
					sCoroutines.Remove(c);
			}
		}
	}
}
