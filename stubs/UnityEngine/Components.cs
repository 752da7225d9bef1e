// Stand-in for the Unity engine (not the real engine): the engine's components and the physics queries.
// Physics is not simulated: a Rigidbody only holds its velocity; contacts and rest are reported by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotation = 112, FreezeAll = 126
	}
	public enum ScaleMode { StretchToFill }

	public class Texture : Object
	{
		public int width = 64, height = 64;
	}
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class Material : Object
	{
		public Texture mainTexture;
	}
	public class PhysicMaterial : Object
	{
		public float bounciness;
	}
	public class AudioClip : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}
	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public Color startColor, endColor;
		/// <summary>
		/// An index past the end grows the positions array in this stub; Unity does not add points
		/// beyond the line's set vertex count.
		/// </summary>
		public void SetPosition(int index, Vector3 position)
		{
			if (index >= positions.Length)
				Array.Resize(ref positions, index + 1);
			positions[index] = position;
		}
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		/// <summary>
		/// Play and PlayClipAtPoint do nothing in this stub, where Unity plays the clip.
		/// </summary>
		public void Play() { }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f;
		public bool isKinematic, useGravity = true;
		public RigidbodyConstraints constraints;
		// A force over one fixed step, as the engine applies it; none on a kinematic body.
		public void AddForce(Vector3 force)
		{
			if (!isKinematic)
				velocity += force / mass * Time.fixedDeltaTime;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public PhysicMaterial material, sharedMaterial;

		// Distance along a ray (origin, unit direction) to this collider grown by radius, with the normal; -1 for a miss.
		internal virtual float Cast(Vector3 origin, Vector3 dir, float radius, out Vector3 normal) { normal = Vector3.zero; return -1f; }
		internal virtual bool Overlaps(Vector3 centre, float radius) { return false; }
	}
	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		float WorldRadius
		{
			get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); }
		}
		internal override float Cast(Vector3 origin, Vector3 dir, float extra, out Vector3 normal)
		{
			Vector3 c = transform.TransformPoint(center);
			float r = WorldRadius + extra;
			Vector3 m = origin - c;
			float b = Vector3.Dot(m, dir), q = m.sqrMagnitude - r * r;
			normal = Vector3.zero;
			// A cast that starts inside the collider does not see it, as in the engine.
			if (q <= 0f || b > 0f)
				return -1f;
			float disc = b * b - q;
			if (disc < 0f)
				return -1f;
			float t = -b - Mathf.Sqrt(disc);
			normal = (origin + dir * t - c).normalized;
			return t;
		}
		internal override bool Overlaps(Vector3 centre, float r)
		{
			float sum = WorldRadius + r;
			return (transform.TransformPoint(center) - centre).sqrMagnitude <= sum * sum;
		}
	}
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		/// <summary>
		/// A sphere cast grows each half-extent by the radius, so it tests a larger box with square
		/// corners; Unity sweeps the sphere and rounds the box's edges and corners.
		/// </summary>
		internal override float Cast(Vector3 origin, Vector3 dir, float extra, out Vector3 normal)
		{
			Vector3 o = transform.InverseTransformPoint(origin) - center;
			Vector3 d = transform.InverseTransformPoint(origin + dir) - center - o;
			Vector3 s = transform.lossyScale;
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			int axis = -1;
			normal = Vector3.zero;
			for (int i = 0; i < 3; i++)
			{
				float half = size[i] / 2f + (s[i] == 0 ? 0 : extra / Mathf.Abs(s[i]));
				if (Mathf.Abs(d[i]) < 1E-9f)
				{
					if (o[i] < -half || o[i] > half)
						return -1f;
					continue;
				}
				float t1 = (-half - o[i]) / d[i], t2 = (half - o[i]) / d[i];
				if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
				if (t1 > tMin) { tMin = t1; axis = i; }
				tMax = Mathf.Min(tMax, t2);
				if (tMin > tMax)
					return -1f;
			}
			if (tMin < 0f)
				return -1f;
			Vector3 n = Vector3.zero;
			n[axis] = d[axis] > 0 ? -1f : 1f;
			normal = transform.TransformDirection(n).normalized;
			return tMin;
		}
		internal override bool Overlaps(Vector3 centre, float r)
		{
			Vector3 o = transform.InverseTransformPoint(centre) - center, s = transform.lossyScale;
			Vector3 closest = Vector3.zero;
			for (int i = 0; i < 3; i++)
				closest[i] = Mathf.Clamp(o[i], -size[i] / 2f, size[i] / 2f);
			return (Vector3.Scale(closest - o, s)).sqrMagnitude <= r * r;
		}
	}
	/// <summary>
	/// Casts and overlap checks never find a MeshCollider in this stub, since it keeps the base
	/// Cast and Overlaps; Unity tests its mesh.
	/// </summary>
	public class MeshCollider : Collider { }

	public class Collision
	{
		public Collider collider;
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;

		static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float radius, float distance, int mask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			Vector3 dir = direction.normalized;
			foreach (Collider c in Colliders(mask))
			{
				Vector3 normal;
				float t = c.Cast(origin, dir, radius, out normal);
				if (t >= 0f && t <= distance)
					hits.Add(new RaycastHit { point = origin + dir * t - normal * radius, normal = normal, distance = t, collider = c });
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits;
		}
		static IEnumerable<Collider> Colliders(int mask)
		{
			foreach (GameObject g in Host.SceneObjects())
			{
				if ((mask & (1 << g.layer)) == 0 || !g.activeInHierarchy)
					continue;
				foreach (Component c in g.mComponents)
					if (c is Collider && ((Collider)c).enabled && !c.mDestroyed)
						yield return (Collider)c;
			}
		}
		static bool First(List<RaycastHit> hits, out RaycastHit hit)
		{
			hit = hits.Count > 0 ? hits[0] : new RaycastHit();
			return hits.Count > 0;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(origin, direction, out hit, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) { return Raycast(origin, direction, out hit, distance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int mask)
		{
			return First(Cast(origin, direction, 0f, distance, mask), out hit);
		}
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int mask) { return Raycast(ray.origin, ray.direction, out hit, distance, mask); }
		/// <summary>
		/// RaycastAll returns hits sorted nearest first in this stub; Unity gives them in no set
		/// order.
		/// </summary>
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int mask) { return Cast(origin, direction, 0f, distance, mask).ToArray(); }
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float distance, int mask)
		{
			return First(Cast(origin, direction, radius, distance, mask), out hit);
		}
		public static bool CheckSphere(Vector3 position, float radius) { return CheckSphere(position, radius, DefaultRaycastLayers); }
		public static bool CheckSphere(Vector3 position, float radius, int mask)
		{
			foreach (Collider c in Colliders(mask))
				if (c.Overlaps(position, radius))
					return true;
			return false;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f;
		public Rect rect = new Rect(0, 0, 1, 1);
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Host.SceneObjects())
					if (g.tag == "MainCamera" && g.activeInHierarchy && g.camera != null && g.camera.enabled)
						return g.camera;
				return null;
			}
		}
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public float aspect { get { Rect p = pixelRect; return p.height == 0 ? 1f : p.width / p.height; } }
		float HalfHeight(float z) { return z * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f); }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = HalfHeight(l.z);
			Rect r = pixelRect;
			return new Vector3(r.x + (l.x / (h * aspect) + 1f) / 2f * r.width, r.y + (l.y / h + 1f) / 2f * r.height, l.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Rect r = pixelRect;
			float h = HalfHeight(s.z);
			Vector3 l = new Vector3(((s.x - r.x) / r.width * 2f - 1f) * h * aspect, ((s.y - r.y) / r.height * 2f - 1f) * h, s.z);
			return transform.position + transform.rotation * l;
		}
		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
			return new Ray(near, near - transform.position);
		}
	}

	public class GUIElement : Behaviour
	{
		public virtual Rect GetScreenRect() { return new Rect(); }
		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
	}
	// A GUITexture sits at its transform's position, in screen fractions, sized by its scale and pixelInset.
	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Rect pixelInset;
		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.lossyScale;
			return new Rect(p.x * Screen.width - s.x * Screen.width / 2f + pixelInset.x, p.y * Screen.height - s.y * Screen.height / 2f + pixelInset.y,
				s.x * Screen.width + pixelInset.width, s.y * Screen.height + pixelInset.height);
		}
	}
	public class GUIText : GUIElement
	{
		public string text = "";
		public int fontSize;
		/// <summary>
		/// The text's box is estimated as half the font size wide per character, with 16 when
		/// fontSize is not above 0; Unity measures the rendered glyphs.
		/// </summary>
		public override Rect GetScreenRect()
		{
			float size = fontSize > 0 ? fontSize : 16f;
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width, p.y * Screen.height - size, text.Length * size / 2f, size);
		}
	}
}
