// Stand-in for Unity's 2D physics: bodies moved by velocity and gravity, landing on solid boxes, contact messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public bool fixedAngle = true;
		public bool isKinematic;
		public float gravityScale = 1;
		public float mass = 1;
		internal Vector2 PendingForce;

		public Vector2 position {
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		public void AddForce(Vector2 force) {
			PendingForce = PendingForce + force;
		}
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;

		internal Rigidbody2D Body {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody2D body = t.GetComponent<Rigidbody2D>();
					if (body != null) return body;
				}
				return null;
			}
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;

		internal float MinX { get { return transform.position.x + offset.x - size.x / 2; } }
		internal float MaxX { get { return transform.position.x + offset.x + size.x / 2; } }
		internal float MinY { get { return transform.position.y + offset.y - size.y / 2; } }
		internal float MaxY { get { return transform.position.y + offset.y + size.y / 2; } }
	}

	public class Collision2D {
		/// <summary>
		/// Carries only the other object; Unity's Collision2D also gives contact points, relative
		/// velocity and the colliders.
		/// </summary>
		public Collision2D(GameObject other) {
			gameObject = other;
		}

		public GameObject gameObject { get; private set; }
	}

	public struct LayerMask {
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public static class Physics2D {
		public static Vector2 gravity = new Vector2(0, -9.81f);

		private static readonly HashSet<(int, int)> _ignored = new HashSet<(int, int)>();
		private static HashSet<(BoxCollider2D, BoxCollider2D)> _touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

		/// <summary>Host side: boxes on these two layers never touch.</summary>
		public static void IgnoreLayerCollision(int a, int b) {
			_ignored.Add((Math.Min(a, b), Math.Max(a, b)));
		}

		internal static void Clear() {
			_touching.Clear();
		}

		private static bool Ignored(int a, int b) {
			return _ignored.Contains((Math.Min(a, b), Math.Max(a, b)));
		}

		private static List<BoxCollider2D> LiveBoxes() {
			return Object.FindObjectsOfType<BoxCollider2D>().Where(b => b.enabled).ToList();
		}

		/// <summary>The first live box on a layer of the mask that the circle meets.</summary>
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) {
			foreach (BoxCollider2D box in LiveBoxes()) {
				if ((layerMask & (1 << box.gameObject.layer)) == 0) continue;
				float dx = point.x - Math.Clamp(point.x, box.MinX, box.MaxX);
				float dy = point.y - Math.Clamp(point.y, box.MinY, box.MaxY);
				if (dx * dx + dy * dy <= radius * radius) return box;
			}
			return null;
		}

		internal static void Step() {
			// Moves by the frame's scaled time, once per call; Unity steps 2D physics by the fixed
			// timestep.
			float dt = Time.deltaTime;
			List<BoxCollider2D> boxes = LiveBoxes();
			Rigidbody2D[] bodies = Object.FindObjectsOfType<Rigidbody2D>();
			Dictionary<Rigidbody2D, float> bottoms = new Dictionary<Rigidbody2D, float>();
			foreach (Rigidbody2D body in bodies) {
				if (!body.isKinematic) {
					body.velocity = body.velocity + gravity * (body.gravityScale * dt) + body.PendingForce * (dt / body.mass);
					bottoms[body] = Bottom(body, boxes);
				}
				body.PendingForce = Vector2.zero;
				body.transform.position = body.transform.position + (Vector3)(body.velocity * dt);
			}
			// Bodies only ever get pushed up onto a box top, through Land; sideways and upward
			// overlaps are not resolved as Unity's solver would.
			foreach (Rigidbody2D body in bottoms.Keys) Land(body, bottoms[body], boxes);
			Contacts(boxes);
		}

		private static IEnumerable<BoxCollider2D> Solids(Rigidbody2D body, List<BoxCollider2D> boxes) {
			return boxes.Where(b => !b.isTrigger && b.Body == body);
		}

		private static float Bottom(Rigidbody2D body, List<BoxCollider2D> boxes) {
			return Solids(body, boxes).Select(b => b.MinY).DefaultIfEmpty(float.NaN).Min();
		}

		/// <summary>A body that came down through the top of a solid box is set on that top.</summary>
		private static void Land(Rigidbody2D body, float bottomBefore, List<BoxCollider2D> boxes) {
			float bottom = Bottom(body, boxes);
			if (float.IsNaN(bottom) || bottom >= bottomBefore) return;
			float top = float.NegativeInfinity;
			foreach (BoxCollider2D own in Solids(body, boxes).ToList()) {
				foreach (BoxCollider2D other in boxes) {
					if (other.isTrigger || other.Body == body || Ignored(own.gameObject.layer, other.gameObject.layer)) continue;
					bool across = own.MinX < other.MaxX && other.MinX < own.MaxX;
					if (across && bottomBefore >= other.MaxY - 1e-4f && bottom < other.MaxY) top = Math.Max(top, other.MaxY);
				}
			}
			if (float.IsNegativeInfinity(top)) return;
			body.transform.position = body.transform.position + new Vector3(0, top - bottom, 0);
			body.velocity = new Vector2(body.velocity.x, 0);
		}

		/// <summary>Pairs that start to touch get OnTriggerEnter2D, or OnCollisionEnter2D when both are solid.</summary>
		private static void Contacts(List<BoxCollider2D> boxes) {
			HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			List<(BoxCollider2D, BoxCollider2D)> started = new List<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider2D a = boxes[i], b = boxes[j];
					if (Ignored(a.gameObject.layer, b.gameObject.layer)) continue;
					Rigidbody2D bodyA = a.Body, bodyB = b.Body;
					if (bodyA == bodyB) continue;
					if (a.MinX > b.MaxX || b.MinX > a.MaxX || a.MinY > b.MaxY || b.MinY > a.MaxY) continue;
					touching.Add((a, b));
					if (!_touching.Contains((a, b))) started.Add((a, b));
				}
			}
			_touching = touching;
			foreach ((BoxCollider2D a, BoxCollider2D b) in started) {
				if (!Live(a) || !Live(b)) continue;
				if (a.isTrigger || b.isTrigger) {
					Engine.SendToAll(a.gameObject, "OnTriggerEnter2D", b);
					Engine.SendToAll(b.gameObject, "OnTriggerEnter2D", a);
				}
				else {
					Engine.SendToAll(a.gameObject, "OnCollisionEnter2D", new Collision2D(b.gameObject));
					Engine.SendToAll(b.gameObject, "OnCollisionEnter2D", new Collision2D(a.gameObject));
				}
			}
		}

		private static bool Live(Collider2D c) {
			return c.enabled && c.gameObject.activeInHierarchy;
		}
	}
}
