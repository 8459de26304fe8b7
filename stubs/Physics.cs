// Plain stand-in for Unity's physics: boxes that do not turn, and rigidbodies that move each step,
// stop at the first box they meet and tell both sides once for that contact.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public Collider collider;
		public float distance;
	}

	public class Collider : Component { }

	/// <summary>
	/// The min and max here ignore the object's rotation and scale, unlike Unity, whose box
	/// collider turns and scales with its transform.
	/// </summary>
	public class BoxCollider : Collider
	{
		public Vector3 center, size = new Vector3(1, 1, 1);
		internal Vector3 min => transform.position + center - size * 0.5f;
		internal Vector3 max => transform.position + center + size * 0.5f;
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool isKinematic;
		internal Vector3 force;

		public void AddForce(Vector3 f) => force += f;

		// Weaker with distance, none past the radius; the explosion is taken upwardsModifier lower, to lift.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			float distance = Vector3.Distance(transform.position, explosionPosition);
			if (distance > explosionRadius) return;
			var from = explosionPosition - Vector3.up * upwardsModifier;
			AddForce((transform.position - from).normalized * (explosionForce * (1 - distance / explosionRadius)));
		}
	}

	public static class Physics
	{
		const float skin = 0.05f;
		static HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();
		static BoxCollider[] Boxes => Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>()).ToArray();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) =>
			Raycast(new Ray { origin = origin, direction = direction }, out hit, float.PositiveInfinity);

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			var d = ray.direction.normalized;
			hit = new RaycastHit { distance = maxDistance };
			foreach (var b in Boxes)
				if (Enter(ray.origin, d, b.min, b.max, out float t, out var n) && t <= hit.distance)
					hit = new RaycastHit { point = ray.origin + d * t, normal = n, collider = b, distance = t };
			return hit.collider;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) =>
			Boxes.Where(b => Vector3.Distance(position, Closest(position, b.min, b.max)) <= radius).ToArray<Collider>();

		static Vector3 Closest(Vector3 p, Vector3 min, Vector3 max) =>
			new Vector3(Math.Clamp(p.x, min.x, max.x), Math.Clamp(p.y, min.y, max.y), Math.Clamp(p.z, min.z, max.z));

		// Where a ray from outside the box enters it, in lengths of d; false from inside or on a miss.
		static bool Enter(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t, out Vector3 normal)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			(t, normal) = (0, default);
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0)
				{
					if (o[i] <= min[i] || o[i] >= max[i]) return false;
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				if (t1 > t2) (t1, t2) = (t2, t1);
				if (t1 > near)
				{
					near = t1;
					normal = new Vector3(i == 0 ? -MathF.Sign(d.x) : 0, i == 1 ? -MathF.Sign(d.y) : 0, i == 2 ? -MathF.Sign(d.z) : 0);
				}
				far = Math.Min(far, t2);
			}
			t = near;
			return near >= 0 && near <= far;
		}

		static bool Near(BoxCollider a, BoxCollider b)
		{
			for (int i = 0; i < 3; i++)
				if (a.min[i] - skin > b.max[i] || a.max[i] + skin < b.min[i]) return false;
			return true;
		}

		internal static void Step(float dt)
		{
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			var boxes = Boxes;
			foreach (var body in boxes.Select(b => b.GetComponent<Rigidbody>()).Where(r => r && !r.isKinematic).Distinct().ToArray())
			{
				// No gravity is added here, unlike Unity, where a Rigidbody falls by default. A
				// body that meets a box also stops dead, instead of bouncing or sliding as in
				// Unity.
				body.velocity += body.force * (dt / body.mass);
				body.force = default;
				var me = body.GetComponent<BoxCollider>();
				Vector3 move = body.velocity * dt, half = me.size * 0.5f, from = (me.min + me.max) * 0.5f;
				BoxCollider other = null;
				float first = 1;
				foreach (var b in boxes)
					if (b != me && Enter(from, move, b.min - half, b.max + half, out float t, out _) && t <= first) (first, other) = (t, b);
				if (!other)
				{
					body.transform.position += move;
					foreach (var p in contacts) if (p.Item1 == me && Near(me, p.Item2)) now.Add(p);
					continue;
				}
				var relative = body.velocity - (other.GetComponent<Rigidbody>()?.velocity ?? default);
				body.transform.position += move * Math.Max(0, first - skin / 2 / move.magnitude);
				body.velocity = default;
				now.Add((me, other));
				if (!contacts.Contains((me, other))) Tell("OnCollisionEnter", me, other, relative);
			}
			foreach (var (me, other) in contacts.Except(now).Where(p => p.Item1 && p.Item2).ToArray()) Tell("OnCollisionExit", me, other, default);
			contacts = now;
		}

		// Sends a collision message to both sides, each told of the other.
		static void Tell(string message, BoxCollider a, BoxCollider b, Vector3 relative)
		{
			foreach (var c in a.gameObject.components.ToArray()) Engine.Call(c, message, new Collision { relativeVelocity = relative, collider = b });
			foreach (var c in b.gameObject.components.ToArray()) Engine.Call(c, message, new Collision { relativeVelocity = relative, collider = a });
		}
	}
}
