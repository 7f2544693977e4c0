// Stand-in for the engine (UnityEngine): 2D physics, plain. Bodies with mass, gravity scale, forces,
// torque and a kinematic flag; box, circle and polygon colliders taken as axis-aligned boxes in world
// space; bodies joined by joints move as one rigid assembly. Each fixed step (Physics2D.Step, called by
// the host after FixedUpdate) integrates the bodies, stops them at solid contacts (with friction, so a
// body resting on a moving one is carried until it slides), pushes them out of overlaps, and sends
// OnCollisionEnter2D / OnCollisionExit2D / OnTriggerEnter2D to the collider's object and to its body's
// object once per new contact.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Physics2D
	{
		static Vector2 s_gravity = new Vector2(0f, -9.81f);

		static Physics2D()
		{
			Host.Resetting += () => {
				s_gravity = new Vector2(0f, -9.81f);
				PhysicsWorld.Reset();
			};
		}

		public static Vector2 gravity
		{
			get { return s_gravity; }
			set { s_gravity = value; }
		}

		internal static void Step(float dt)
		{
			if (dt > 0f)
			{
				PhysicsWorld.Step(dt);
			}
		}
	}

	public sealed class Rigidbody2D : Component
	{
		float m_mass = 1f;
		float m_gravityScale = 1f;
		bool m_isKinematic;
		float m_drag;
		internal const float AngularDrag = 0.05f;
		Vector2 m_centerOfMass;

		// State of the simulation: a body that is the root of an assembly keeps the assembly's velocity
		// (at its centre of mass); the other members read theirs from the root.
		[NonSerialized] internal double m_vx, m_vy, m_w;            // m/s and rad/s
		[NonSerialized] internal double m_fx, m_fy;                 // forces at the centre of mass
		[NonSerialized] internal double m_px, m_py, m_pMoment;      // forces at points, and their moment about the origin
		[NonSerialized] internal double m_torque;
		[NonSerialized] internal Rigidbody2D m_root;                // assembly root, null when alone
		[NonSerialized] internal double m_offX, m_offY, m_offAngle; // pose in the root's frame when joined
		[NonSerialized] internal double m_rx, m_ry;                 // centre of mass minus the assembly's, last step

		public float mass
		{
			get { return m_mass; }
			set { m_mass = Math.Max(value, 0.0001f); }
		}

		public float gravityScale
		{
			get { return m_gravityScale; }
			set { m_gravityScale = value; }
		}

		/// <summary>
		/// A kinematic body moves only by its velocity and is not pushed; it stops when it becomes
		/// kinematic.
		/// </summary>
		public bool isKinematic
		{
			get { return m_isKinematic; }
			set
			{
				if (value && !m_isKinematic)
				{
					Rigidbody2D r = Root;
					r.m_vx = r.m_vy = r.m_w = 0;
				}
				m_isKinematic = value;
			}
		}

		public float drag
		{
			get { return m_drag; }
			set { m_drag = Math.Max(0f, value); }
		}

		/// <summary>
		/// Local point (in the body's space) where forces without a position act.
		/// </summary>
		public Vector2 centerOfMass
		{
			get { return m_centerOfMass; }
			set { m_centerOfMass = value; }
		}

		/// <summary>
		/// Velocity of this body's centre of mass; for a jointed body, the assembly's velocity at that point.
		/// </summary>
		public Vector2 velocity
		{
			get
			{
				Rigidbody2D r = Root;
				return new Vector2((float)(r.m_vx - r.m_w * m_ry), (float)(r.m_vy + r.m_w * m_rx));
			}
			set
			{
				Rigidbody2D r = Root;
				r.m_vx = value.x + r.m_w * m_ry;
				r.m_vy = value.y - r.m_w * m_rx;
			}
		}

		/// <summary>
		/// Degrees per second, counterclockwise; shared by an assembly.
		/// </summary>
		public float angularVelocity
		{
			get { return (float)(Root.m_w * PhysicsWorld.Rad2Deg); }
			set { Root.m_w = value * PhysicsWorld.Deg2Rad; }
		}

		public void AddForce(Vector2 force)
		{
			m_fx += force.x;
			m_fy += force.y;
		}

		/// <summary>
		/// A force at a world point: pushes the body and turns it about its centre of mass.
		/// </summary>
		public void AddForceAtPosition(Vector2 force, Vector2 position)
		{
			m_px += force.x;
			m_py += force.y;
			m_pMoment += (double)position.x * force.y - (double)position.y * force.x;
		}

		public void AddTorque(float torque)
		{
			m_torque += torque;
		}

		internal Rigidbody2D Root
		{
			get { return (object)m_root != null && !m_root.m_destroyed ? m_root : this; }
		}

		internal void ClearForces()
		{
			m_fx = m_fy = m_px = m_py = m_pMoment = m_torque = 0;
		}
	}

	public class Collider2D : Behaviour
	{
		bool m_isTrigger;
		Vector2 m_offset;

		public bool isTrigger
		{
			get { return m_isTrigger; }
			set { m_isTrigger = value; }
		}

		public Vector2 offset
		{
			get { return m_offset; }
			set { m_offset = value; }
		}

		/// <summary>
		/// The body on this object or the nearest parent, or null for a static collider.
		/// </summary>
		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.m_parent)
				{
					Rigidbody2D rb = t.gameObject.GetComponent<Rigidbody2D>();
					if ((object)rb != null)
					{
						return rb;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Touching in the last physics step (a contact or a trigger overlap).
		/// </summary>
		public bool IsTouching(Collider2D collider)
		{
			if ((object)collider == null || !PhysicsWorld.IsLive(this) || !PhysicsWorld.IsLive(collider))
			{
				return false;
			}
			return PhysicsWorld.IsTouching(this, collider);
		}

		public bool OverlapPoint(Vector2 point)
		{
			if (!PhysicsWorld.IsLive(this))
			{
				return false;
			}
			double cx, cy, hx, hy;
			WorldBox(out cx, out cy, out hx, out hy);
			return Math.Abs(point.x - cx) <= hx && Math.Abs(point.y - cy) <= hy;
		}

		/// <summary>
		/// The box in the object's local space, offset included, before scale.
		/// </summary>
		internal virtual void LocalBox(out double cx, out double cy, out double hx, out double hy)
		{
			cx = m_offset.x;
			cy = m_offset.y;
			hx = 0.5;
			hy = 0.5;
		}

		internal void WorldBox(out double cx, out double cy, out double hx, out double hy)
		{
			double angle;
			WorldBox(out cx, out cy, out hx, out hy, out angle);
			PhysicsWorld.Extents(this, hx, hy, angle, out hx, out hy);
		}

		/// <summary>
		/// Centre, half size before rotation, rotation (rad).
		/// </summary>
		internal void WorldBox(out double cx, out double cy, out double hx, out double hy, out double angle)
		{
			double lx, ly, lhx, lhy;
			LocalBox(out lx, out ly, out lhx, out lhy);
			Transform t = transform;
			Vector3 s = t.lossyScale;
			Vector3 p = t.position;
			double a = t.eulerAngles.z * PhysicsWorld.Deg2Rad, c = Math.Cos(a), sn = Math.Sin(a);
			angle = a;
			double px = lx * s.x, py = ly * s.y;
			cx = p.x + c * px - sn * py;
			cy = p.y + sn * px + c * py;
			if (this is CircleCollider2D)
			{
				double r = lhx * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
				hx = r;
				hy = r;
			}
			else
			{
				hx = Math.Abs(lhx * s.x);
				hy = Math.Abs(lhy * s.y);
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		Vector2 m_size = new Vector2(1f, 1f);

		public Vector2 size
		{
			get { return m_size; }
			set { m_size = value; }
		}

		internal override void LocalBox(out double cx, out double cy, out double hx, out double hy)
		{
			cx = offset.x;
			cy = offset.y;
			hx = Math.Abs(m_size.x) * 0.5;
			hy = Math.Abs(m_size.y) * 0.5;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		float m_radius = 0.5f;

		public float radius
		{
			get { return m_radius; }
			set { m_radius = value; }
		}

		internal override void LocalBox(out double cx, out double cy, out double hx, out double hy)
		{
			cx = offset.x;
			cy = offset.y;
			hx = Math.Abs(m_radius);
			hy = hx;
		}
	}

	/// <summary>
	/// Taken as a unit box about its offset.
	/// </summary>
	public class PolygonCollider2D : Collider2D
	{
	}

	public struct ContactPoint2D
	{
		internal Vector2 m_point;

		public Vector2 point { get { return m_point; } }
	}

	/// <summary>
	/// What a collision message receives: the other collider, its body and object, the contacts.
	/// </summary>
	public class Collision2D
	{
		internal Collider2D m_collider;
		internal Rigidbody2D m_rigidbody;
		internal ContactPoint2D[] m_contacts;
		internal Vector2 m_relativeVelocity;

		public Collider2D collider { get { return m_collider; } }

		/// <summary>
		/// The other body's object, or the other collider's object when it has no body.
		/// </summary>
		public GameObject gameObject
		{
			get { return (object)m_rigidbody != null ? m_rigidbody.gameObject : m_collider.gameObject; }
		}

		public ContactPoint2D[] contacts { get { return m_contacts; } }

		/// <summary>
		/// The other's velocity minus this one's at the contact.
		/// </summary>
		public Vector2 relativeVelocity { get { return m_relativeVelocity; } }
	}

	public struct JointSuspension2D
	{
		public float dampingRatio { get; set; }
		public float frequency { get; set; }
		public float angle { get; set; }
	}

	/// <summary>
	/// Joins its object's body to connectedBody: the two move as one rigid assembly. A joint without a
	/// connected body does nothing.
	/// </summary>
	public class Joint2D : Behaviour
	{
		Rigidbody2D m_connectedBody;

		public Rigidbody2D connectedBody
		{
			get { return m_connectedBody; }
			set { m_connectedBody = value; }
		}
	}

	public class AnchoredJoint2D : Joint2D
	{
		Vector2 m_anchor;
		Vector2 m_connectedAnchor;

		/// <summary>
		/// In this body's local space.
		/// </summary>
		public Vector2 anchor
		{
			get { return m_anchor; }
			set { m_anchor = value; }
		}

		/// <summary>
		/// In the connected body's local space.
		/// </summary>
		public Vector2 connectedAnchor
		{
			get { return m_connectedAnchor; }
			set { m_connectedAnchor = value; }
		}
	}

	/// <summary>
	/// Holds the connected body (a wheel) with its connectedAnchor at this body's anchor; when both
	/// anchors are zero, the wheel keeps the place it had when the joint first held it. The suspension
	/// is kept but the hold is rigid.
	/// </summary>
	public sealed class WheelJoint2D : AnchoredJoint2D
	{
		JointSuspension2D m_suspension = new JointSuspension2D { dampingRatio = 0.7f, frequency = 2f, angle = 90f };

		public JointSuspension2D suspension
		{
			get { return m_suspension; }
			set { m_suspension = value; }
		}
	}

	/// <summary>
	/// Keeps the connected body where it was when the joint first held it (the distance is kept, not used).
	/// </summary>
	public sealed class DistanceJoint2D : AnchoredJoint2D
	{
		float m_distance = 1f;

		public float distance
		{
			get { return m_distance; }
			set { m_distance = value; }
		}
	}

	/// <summary>
	/// The solver behind Physics2D.Step.
	/// </summary>
	internal static class PhysicsWorld
	{
		internal const double Deg2Rad = Math.PI / 180.0;
		internal const double Rad2Deg = 180.0 / Math.PI;

		const double Skin = 0.01;          // closer than this counts as touching
		const double Slop = 0.005;         // overlap left in place so resting contacts stay touching
		const double Tolerance = 0.02;     // an overlap this small does not count on its axis
		const double StepUp = 0.1;         // a vertical overlap this small is resolved upwards (seams, small steps)
		const double Friction = 0.4;       // the engine's default material
		const int VelocityIterations = 10;
		const int PositionIterations = 4;

		/// <summary>
		/// A set of bodies moving as one: a single body, or bodies joined by joints.
		/// </summary>
		sealed class Assembly
		{
			public Rigidbody2D root;
			public readonly List<Rigidbody2D> members = new List<Rigidbody2D>();
			public readonly List<double> lx = new List<double>(), ly = new List<double>(), la = new List<double>();
			public readonly List<Col> cols = new List<Col>();
			public bool dynamic;
			public double mass, invMass, inertia, invInertia;
			public double cx, cy, angle;     // centre of mass, rotation (rad)
			public double vx, vy, w;
			public bool moved;
		}

		sealed class Col
		{
			public Collider2D c;
			public Assembly asm;
			public Rigidbody2D body;
			public double lx, ly;            // centre in the assembly frame, about its centre of mass
			public double la;                // rotation relative to the assembly (rad), or world rotation when static
			public double x, y, hx, hy;      // world centre and half size (of the rotated shape) now
			public double shx, shy;          // half size before rotation
			public double x0, y0;            // world centre at the start of the step
			public bool trigger, rolling;
		}

		sealed class Contact
		{
			public Col a, b;                 // the normal points from b to a
			public double nx, ny, px, py;
			public double rax, ray, rbx, rby;
			public double kn, kt, pn, pt, bias;
			public bool friction;
		}

		struct PairKey : IEquatable<PairKey>
		{
			public readonly Collider2D a, b;

			public PairKey(Collider2D a, Collider2D b)
			{
				this.a = a;
				this.b = b;
			}

			public bool Equals(PairKey o)
			{
				return (ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b)) || (ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a));
			}

			public override bool Equals(object o)
			{
				return o is PairKey && Equals((PairKey)o);
			}

			public override int GetHashCode()
			{
				return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b);
			}
		}

		sealed class PairInfo
		{
			public Col a, b;
			public double relX, relY;        // b's velocity minus a's at the contact, before it was stopped
			public bool hasRel;
		}

		static Dictionary<PairKey, PairInfo> s_touching = new Dictionary<PairKey, PairInfo>();
		static HashSet<PairKey> s_triggers = new HashSet<PairKey>();

		internal static void Reset()
		{
			s_touching = new Dictionary<PairKey, PairInfo>();
			s_triggers = new HashSet<PairKey>();
		}

		internal static bool IsLive(Collider2D c)
		{
			return !c.m_destroyed && c.m_enabled && (object)c.m_gameObject != null && c.m_gameObject.activeInHierarchy;
		}

		internal static bool IsTouching(Collider2D a, Collider2D b)
		{
			PairKey key = new PairKey(a, b);
			return s_touching.ContainsKey(key) || s_triggers.Contains(key);
		}

		internal static void Step(float fdt)
		{
			double dt = fdt;
			List<Assembly> asms = new List<Assembly>();
			List<Col> cols = new List<Col>();
			Gather(asms, cols);

			Integrate(asms, dt);

			List<KeyValuePair<Col, Col>> pairs = CandidatePairs(cols, dt);
			Dictionary<PairKey, PairInfo> touching = new Dictionary<PairKey, PairInfo>();

			SolveVelocities(pairs, touching, dt);

			foreach (Assembly asm in asms)
			{
				if (asm.vx != 0 || asm.vy != 0 || asm.w != 0)
				{
					asm.cx += asm.vx * dt;
					asm.cy += asm.vy * dt;
					asm.angle += asm.w * dt;
					asm.moved = true;
					UpdateCols(asm);
				}
			}

			for (int i = 0; i < PositionIterations; i++)
			{
				if (!SolvePositions(pairs, touching))
				{
					break;
				}
			}

			HashSet<PairKey> triggers = new HashSet<PairKey>();
			FindTouching(pairs, touching, triggers);

			WriteBack(asms);

			Dispatch(touching, triggers);
		}

		#region Gather
		static void Gather(List<Assembly> asms, List<Col> cols)
		{
			List<Rigidbody2D> bodies = new List<Rigidbody2D>();
			List<Joint2D> joints = new List<Joint2D>();
			List<Collider2D> colliders = new List<Collider2D>();
			foreach (GameObject go in GameObject.s_all)
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				foreach (Component c in go.m_components)
				{
					if (c.m_destroyed)
					{
						continue;
					}
					if (c is Rigidbody2D)
					{
						bodies.Add((Rigidbody2D)c);
					}
					else if (c is Collider2D)
					{
						if (((Collider2D)c).m_enabled)
						{
							colliders.Add((Collider2D)c);
						}
					}
					else if (c is Joint2D)
					{
						if (((Joint2D)c).m_enabled)
						{
							joints.Add((Joint2D)c);
						}
					}
				}
			}

			// Bodies joined by joints fall into one set.
			Dictionary<Rigidbody2D, Rigidbody2D> parent = new Dictionary<Rigidbody2D, Rigidbody2D>(ReferenceEqualityComparer.Instance);
			Dictionary<Rigidbody2D, int> ownedJoints = new Dictionary<Rigidbody2D, int>(ReferenceEqualityComparer.Instance);
			foreach (Rigidbody2D b in bodies)
			{
				parent[b] = b;
				ownedJoints[b] = 0;
			}
			foreach (Joint2D j in joints)
			{
				Rigidbody2D own = j.gameObject.GetComponent<Rigidbody2D>();
				Rigidbody2D other = j.connectedBody;
				if ((object)own == null || (object)other == null || !parent.ContainsKey(own) || !parent.ContainsKey(other) || ReferenceEquals(own, other))
				{
					continue;
				}
				ownedJoints[own]++;
				Rigidbody2D ra = Find(parent, own), rb = Find(parent, other);
				if (!ReferenceEquals(ra, rb))
				{
					parent[rb] = ra;
				}
			}

			Dictionary<Rigidbody2D, List<Rigidbody2D>> sets = new Dictionary<Rigidbody2D, List<Rigidbody2D>>(ReferenceEqualityComparer.Instance);
			List<List<Rigidbody2D>> order = new List<List<Rigidbody2D>>();
			foreach (Rigidbody2D b in bodies)
			{
				Rigidbody2D r = Find(parent, b);
				List<Rigidbody2D> set;
				if (!sets.TryGetValue(r, out set))
				{
					set = new List<Rigidbody2D>();
					sets[r] = set;
					order.Add(set);
				}
				set.Add(b);
			}

			Dictionary<Rigidbody2D, Assembly> asmOf = new Dictionary<Rigidbody2D, Assembly>(ReferenceEqualityComparer.Instance);
			foreach (List<Rigidbody2D> set in order)
			{
				Assembly asm = BuildAssembly(set, ownedJoints, joints);
				asms.Add(asm);
				foreach (Rigidbody2D b in asm.members)
				{
					asmOf[b] = asm;
				}
			}

			foreach (Collider2D c in colliders)
			{
				Col col = new Col();
				col.c = c;
				col.trigger = c.isTrigger;
				Rigidbody2D body = c.attachedRigidbody;
				Assembly asm = null;
				if ((object)body != null)
				{
					asmOf.TryGetValue(body, out asm);
				}
				col.body = asm != null ? body : null;
				col.asm = asm;

				double wx, wy, colAngle;
				c.WorldBox(out wx, out wy, out col.shx, out col.shy, out colAngle);
				if (asm != null)
				{
					// Where the collider sits on its body, moved with the body's pose in the assembly.
					int i = asm.members.IndexOf(body);
					Vector3 bp = body.transform.position;
					double bodyAngleT = body.transform.eulerAngles.z * Deg2Rad;
					double bx = asm.cx + Cos(asm.angle) * asm.lx[i] - Sin(asm.angle) * asm.ly[i];
					double by = asm.cy + Sin(asm.angle) * asm.lx[i] + Cos(asm.angle) * asm.ly[i];
					double bodyAngle = asm.angle + asm.la[i];
					double turn = bodyAngle - bodyAngleT;
					double dx = wx - bp.x, dy = wy - bp.y;
					wx = bx + Cos(turn) * dx - Sin(turn) * dy;
					wy = by + Sin(turn) * dx + Cos(turn) * dy;
					dx = wx - asm.cx;
					dy = wy - asm.cy;
					col.lx = Cos(-asm.angle) * dx - Sin(-asm.angle) * dy;
					col.ly = Sin(-asm.angle) * dx + Cos(-asm.angle) * dy;
					col.la = colAngle + turn - asm.angle;
					Extents(c, col.shx, col.shy, asm.angle + col.la, out col.hx, out col.hy);
					col.rolling = c is CircleCollider2D && asm.members.Count > 1 && !ReferenceEquals(body, asm.root);
					asm.cols.Add(col);
				}
				else
				{
					col.la = colAngle;
					Extents(c, col.shx, col.shy, colAngle, out col.hx, out col.hy);
				}
				col.x = col.x0 = wx;
				col.y = col.y0 = wy;
				cols.Add(col);
			}

			foreach (Assembly asm in asms)
			{
				ComputeInertia(asm);
			}
		}

		static Rigidbody2D Find(Dictionary<Rigidbody2D, Rigidbody2D> parent, Rigidbody2D b)
		{
			while (!ReferenceEquals(parent[b], b))
			{
				b = parent[b];
			}
			return b;
		}

		static int Depth(Transform t)
		{
			int d = 0;
			for (Transform p = t.m_parent; p != null; p = p.m_parent)
			{
				d++;
			}
			return d;
		}

		/// <summary>
		/// The root is the highest body in the hierarchy (then the one owning most joints); the others
		/// keep their place in its frame, or the place their wheel joint's anchors give them.
		/// </summary>
		static Assembly BuildAssembly(List<Rigidbody2D> set, Dictionary<Rigidbody2D, int> ownedJoints, List<Joint2D> joints)
		{
			Rigidbody2D root = set[0];
			foreach (Rigidbody2D b in set)
			{
				int db = Depth(b.transform), dr = Depth(root.transform);
				if (db < dr || (db == dr && ownedJoints[b] > ownedJoints[root]))
				{
					root = b;
				}
			}

			// A body leaving an assembly keeps the velocity it had in it.
			if ((object)root.m_root != null && !ReferenceEquals(root.m_root, root))
			{
				Vector2 v = root.velocity;
				root.m_w = root.Root.m_w;
				root.m_vx = v.x;
				root.m_vy = v.y;
				root.m_root = null;
			}

			Assembly asm = new Assembly();
			asm.root = root;
			asm.dynamic = !root.isKinematic;
			Vector3 rp = root.transform.position;
			double ra = root.transform.eulerAngles.z * Deg2Rad;

			// Momentum of bodies that join now goes to the assembly.
			double px = 0, py = 0, m = 0;
			bool joined = false;
			List<double> ox = new List<double>(), oy = new List<double>(), oa = new List<double>();
			foreach (Rigidbody2D b in set)
			{
				if (ReferenceEquals(b, root))
				{
					ox.Add(0);
					oy.Add(0);
					oa.Add(0);
					continue;
				}
				if (!ReferenceEquals(b.m_root, root))
				{
					Vector3 bp = b.transform.position;
					double dx = bp.x - rp.x, dy = bp.y - rp.y;
					b.m_offX = Cos(-ra) * dx - Sin(-ra) * dy;
					b.m_offY = Sin(-ra) * dx + Cos(-ra) * dy;
					b.m_offAngle = b.transform.eulerAngles.z * Deg2Rad - ra;
					Vector2 v = b.velocity;
					px += b.mass * v.x;
					py += b.mass * v.y;
					m += b.mass;
					joined = true;
				}
				double offX = b.m_offX, offY = b.m_offY;
				foreach (Joint2D j in joints)
				{
					WheelJoint2D wj = j as WheelJoint2D;
					if (wj != null && ReferenceEquals(wj.connectedBody, b) && ReferenceEquals(wj.gameObject, root.gameObject)
						&& (wj.anchor.x != 0f || wj.anchor.y != 0f || wj.connectedAnchor.x != 0f || wj.connectedAnchor.y != 0f))
					{
						Vector3 rs = root.transform.lossyScale, bs = b.transform.lossyScale;
						offX = wj.anchor.x * rs.x - wj.connectedAnchor.x * bs.x;
						offY = wj.anchor.y * rs.y - wj.connectedAnchor.y * bs.y;
					}
				}
				ox.Add(offX);
				oy.Add(offY);
				oa.Add(b.m_offAngle);
			}
			if (joined)
			{
				px += root.mass * root.m_vx;
				py += root.mass * root.m_vy;
				m += root.mass;
				root.m_vx = px / m;
				root.m_vy = py / m;
			}

			// Poses from the root's, then the centre of mass.
			double[] bx = new double[set.Count], by = new double[set.Count], ba = new double[set.Count];
			double sx = 0, sy = 0;
			asm.mass = 0;
			int k = 0;
			foreach (Rigidbody2D b in set)
			{
				bx[k] = rp.x + Cos(ra) * ox[k] - Sin(ra) * oy[k];
				by[k] = rp.y + Sin(ra) * ox[k] + Cos(ra) * oy[k];
				ba[k] = ra + oa[k];
				Vector2 com = b.centerOfMass;
				double mx = bx[k] + Cos(ba[k]) * com.x - Sin(ba[k]) * com.y;
				double my = by[k] + Sin(ba[k]) * com.x + Cos(ba[k]) * com.y;
				sx += b.mass * mx;
				sy += b.mass * my;
				asm.mass += b.mass;
				k++;
			}
			asm.cx = sx / asm.mass;
			asm.cy = sy / asm.mass;
			asm.angle = ra;
			k = 0;
			foreach (Rigidbody2D b in set)
			{
				double dx = bx[k] - asm.cx, dy = by[k] - asm.cy;
				asm.members.Add(b);
				asm.lx.Add(Cos(-ra) * dx - Sin(-ra) * dy);
				asm.ly.Add(Sin(-ra) * dx + Cos(-ra) * dy);
				asm.la.Add(oa[k]);
				if (set.Count > 1 && !ReferenceEquals(b, root))
				{
					// A member teleported away from its place is put back.
					Vector3 bp = b.transform.position;
					if (Math.Abs(bp.x - bx[k]) > 1e-4 || Math.Abs(bp.y - by[k]) > 1e-4)
					{
						asm.moved = true;
					}
				}
				k++;
			}
			asm.vx = root.m_vx;
			asm.vy = root.m_vy;
			asm.w = root.m_w;
			return asm;
		}

		static void ComputeInertia(Assembly asm)
		{
			asm.invMass = asm.dynamic ? 1.0 / asm.mass : 0;
			double inertia = 0;
			for (int i = 0; i < asm.members.Count; i++)
			{
				Rigidbody2D b = asm.members[i];
				double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
				foreach (Col col in asm.cols)
				{
					if (ReferenceEquals(col.body, b))
					{
						minX = Math.Min(minX, col.x - col.hx);
						maxX = Math.Max(maxX, col.x + col.hx);
						minY = Math.Min(minY, col.y - col.hy);
						maxY = Math.Max(maxY, col.y + col.hy);
					}
				}
				double w = maxX > minX ? maxX - minX : 1, h = maxY > minY ? maxY - minY : 1;
				Vector2 com = b.centerOfMass;
				double mx = asm.lx[i] + Cos(asm.la[i]) * com.x - Sin(asm.la[i]) * com.y;
				double my = asm.ly[i] + Sin(asm.la[i]) * com.x + Cos(asm.la[i]) * com.y;
				inertia += b.mass * ((w * w + h * h) / 12.0 + mx * mx + my * my);
			}
			asm.inertia = inertia;
			// Contacts turn only jointed assemblies; a single body keeps the turn its torques give it.
			asm.invInertia = asm.dynamic && asm.members.Count > 1 ? 1.0 / inertia : 0;
		}
		#endregion

		#region Integrate
		static void Integrate(List<Assembly> asms, double dt)
		{
			Vector2 g = Physics2D.gravity;
			foreach (Assembly asm in asms)
			{
				if (asm.dynamic)
				{
					double fx = 0, fy = 0, torque = 0;
					double ca = Cos(asm.angle), sa = Sin(asm.angle);
					for (int i = 0; i < asm.members.Count; i++)
					{
						Rigidbody2D b = asm.members[i];
						Vector2 com = b.centerOfMass;
						double lx = asm.lx[i] + Cos(asm.la[i]) * com.x - Sin(asm.la[i]) * com.y;
						double ly = asm.ly[i] + Sin(asm.la[i]) * com.x + Cos(asm.la[i]) * com.y;
						double rx = ca * lx - sa * ly, ry = sa * lx + ca * ly;
						double bfx = b.m_fx + b.mass * g.x * b.gravityScale;
						double bfy = b.m_fy + b.mass * g.y * b.gravityScale;
						fx += bfx + b.m_px;
						fy += bfy + b.m_py;
						torque += rx * bfy - ry * bfx;
						torque += b.m_pMoment - (asm.cx * b.m_py - asm.cy * b.m_px);
						torque += b.m_torque;
					}
					asm.vx += fx / asm.mass * dt;
					asm.vy += fy / asm.mass * dt;
					asm.w += torque / asm.inertia * dt;
					Rigidbody2D r = asm.root;
					asm.vx /= 1 + dt * r.drag;
					asm.vy /= 1 + dt * r.drag;
					asm.w /= 1 + dt * Rigidbody2D.AngularDrag;
				}
				foreach (Rigidbody2D b in asm.members)
				{
					b.ClearForces();
				}
			}
		}

		static void UpdateCols(Assembly asm)
		{
			double c = Cos(asm.angle), s = Sin(asm.angle);
			foreach (Col col in asm.cols)
			{
				col.x = asm.cx + c * col.lx - s * col.ly;
				col.y = asm.cy + s * col.lx + c * col.ly;
				Extents(col.c, col.shx, col.shy, asm.angle + col.la, out col.hx, out col.hy);
			}
		}

		/// <summary>
		/// Half size of the axis-aligned box around a box turned by angle (a circle does not change).
		/// </summary>
		internal static void Extents(Collider2D c, double hx, double hy, double angle, out double ex, out double ey)
		{
			if (c is CircleCollider2D || angle == 0)
			{
				ex = hx;
				ey = hy;
				return;
			}
			double co = Math.Abs(Cos(angle)), si = Math.Abs(Sin(angle));
			ex = co * hx + si * hy;
			ey = si * hx + co * hy;
		}
		#endregion

		#region Contacts
		/// <summary>
		/// Pairs that may meet this step: at least one side moves, not the same assembly.
		/// </summary>
		static List<KeyValuePair<Col, Col>> CandidatePairs(List<Col> cols, double dt)
		{
			List<KeyValuePair<Col, Col>> pairs = new List<KeyValuePair<Col, Col>>();
			int n = cols.Count;
			double[] minX = new double[n], maxX = new double[n], minY = new double[n], maxY = new double[n];
			int[] idx = new int[n];
			for (int i = 0; i < n; i++)
			{
				Col c = cols[i];
				double margin = Skin;
				if (c.asm != null)
				{
					double reach = Math.Sqrt(c.lx * c.lx + c.ly * c.ly);
					margin += (Math.Abs(c.asm.vx) + Math.Abs(c.asm.vy) + Math.Abs(c.asm.w) * reach) * dt + 0.05;
				}
				minX[i] = c.x - c.hx - margin;
				maxX[i] = c.x + c.hx + margin;
				minY[i] = c.y - c.hy - margin;
				maxY[i] = c.y + c.hy + margin;
				idx[i] = i;
			}
			Array.Sort(idx, (p, q) => minX[p].CompareTo(minX[q]));
			for (int i = 0; i < n; i++)
			{
				int p = idx[i];
				for (int j = i + 1; j < n; j++)
				{
					int q = idx[j];
					if (minX[q] > maxX[p])
					{
						break;
					}
					if (minY[q] > maxY[p] || minY[p] > maxY[q])
					{
						continue;
					}
					Col a = cols[p], b = cols[q];
					if (a.asm == b.asm)
					{
						continue;
					}
					bool aMoves = a.asm != null, bMoves = b.asm != null;
					if (!aMoves && !bMoves)
					{
						continue;
					}
					if (!a.trigger && !b.trigger && !(aMoves && a.asm.dynamic) && !(bMoves && b.asm.dynamic))
					{
						continue;
					}
					pairs.Add(new KeyValuePair<Col, Col>(a, b));
				}
			}
			return pairs;
		}

		static bool IsSolid(Col a, Col b)
		{
			return !a.trigger && !b.trigger;
		}

		/// <summary>
		/// The axis a contact acts on: 0 none, 1 x, 2 y. A pair already side by side at the start of the
		/// step meets on that side; otherwise the smaller overlap wins, preferring small vertical ones.
		/// </summary>
		static int Axis(Col a, Col b, double ox, double oy)
		{
			double ox0 = a.hx + b.hx - Math.Abs(a.x0 - b.x0);
			double oy0 = a.hy + b.hy - Math.Abs(a.y0 - b.y0);
			bool x0 = ox0 > Tolerance, y0 = oy0 > Tolerance;
			if (x0 && !y0)
			{
				return 2;
			}
			if (y0 && !x0)
			{
				return oy > 0 && oy <= StepUp ? 2 : 1;
			}
			if (ox <= 0 || oy <= 0)
			{
				return 0;
			}
			return oy <= ox || oy <= StepUp ? 2 : 1;
		}

		static double Vx(Col c, double py)
		{
			return c.asm == null ? 0 : c.asm.vx - c.asm.w * (py - c.asm.cy);
		}

		static double Vy(Col c, double px)
		{
			return c.asm == null ? 0 : c.asm.vy + c.asm.w * (px - c.asm.cx);
		}

		static double InvMass(Col c)
		{
			return c.asm == null ? 0 : c.asm.invMass;
		}

		static double InvInertia(Col c)
		{
			return c.asm == null ? 0 : c.asm.invInertia;
		}

		static void ApplyImpulse(Col c, double jx, double jy, double rx, double ry)
		{
			if (c.asm == null || !c.asm.dynamic)
			{
				return;
			}
			c.asm.vx += jx * c.asm.invMass;
			c.asm.vy += jy * c.asm.invMass;
			c.asm.w += (rx * jy - ry * jx) * c.asm.invInertia;
		}

		static void RecordRel(Dictionary<PairKey, PairInfo> touching, Col a, Col b, double px, double py)
		{
			PairKey key = new PairKey(a.c, b.c);
			PairInfo info;
			if (!touching.TryGetValue(key, out info))
			{
				info = new PairInfo();
				info.a = a;
				info.b = b;
				touching[key] = info;
			}
			if (!info.hasRel)
			{
				info.hasRel = true;
				info.relX = Vx(b, py) - Vx(a, py);
				info.relY = Vy(b, px) - Vy(a, px);
			}
		}

		/// <summary>
		/// Stops bodies at the solid contacts found at the start of the step: no approach beyond the gap,
		/// friction up to the material's share of the push.
		/// </summary>
		static void SolveVelocities(List<KeyValuePair<Col, Col>> pairs, Dictionary<PairKey, PairInfo> touching, double dt)
		{
			List<Contact> contacts = new List<Contact>();
			foreach (KeyValuePair<Col, Col> pair in pairs)
			{
				Col a = pair.Key, b = pair.Value;
				if (!IsSolid(a, b))
				{
					continue;
				}
				double ox = a.hx + b.hx - Math.Abs(a.x - b.x);
				double oy = a.hy + b.hy - Math.Abs(a.y - b.y);
				int axis = Axis(a, b, ox, oy);
				if (axis == 0 || (axis == 1 && oy <= 0) || (axis == 2 && ox <= 0))
				{
					continue;
				}
				Contact ct = new Contact();
				ct.a = a;
				ct.b = b;
				double nx = 0, ny = 0, gap;
				if (axis == 1)
				{
					nx = a.x >= b.x ? 1 : -1;
					gap = -ox;
				}
				else
				{
					ny = a.y >= b.y ? 1 : -1;
					gap = -oy;
				}
				ContactPoint(a, b, axis, out ct.px, out ct.py);

				// The supporting surface (the lower box, or the larger one side by side) may be tilted
				// with its body.
				Col surface = axis == 2 ? (ny > 0 ? b : a) : (a.hx * a.hy >= b.hx * b.hy ? a : b);
				double tilt = surface.asm != null ? surface.asm.angle + surface.la : surface.la;
				tilt = Math.IEEERemainder(tilt, Math.PI / 2);
				ct.nx = Cos(tilt) * nx - Sin(tilt) * ny;
				ct.ny = Sin(tilt) * nx + Cos(tilt) * ny;

				ct.rax = a.asm != null ? ct.px - a.asm.cx : 0;
				ct.ray = a.asm != null ? ct.py - a.asm.cy : 0;
				ct.rbx = b.asm != null ? ct.px - b.asm.cx : 0;
				ct.rby = b.asm != null ? ct.py - b.asm.cy : 0;
				double ran = ct.rax * ct.ny - ct.ray * ct.nx, rbn = ct.rbx * ct.ny - ct.rby * ct.nx;
				ct.kn = InvMass(a) + InvMass(b) + InvInertia(a) * ran * ran + InvInertia(b) * rbn * rbn;
				double tx = -ct.ny, ty = ct.nx;
				double rat = ct.rax * ty - ct.ray * tx, rbt = ct.rbx * ty - ct.rby * tx;
				ct.kt = InvMass(a) + InvMass(b) + InvInertia(a) * rat * rat + InvInertia(b) * rbt * rbt;
				if (ct.kn <= 0)
				{
					continue;
				}
				ct.bias = Math.Max(gap, 0) / dt;
				ct.friction = !a.rolling && !b.rolling;
				if (gap <= Skin || RelNormal(ct) + ct.bias < 0)
				{
					RecordRel(touching, a, b, ct.px, ct.py);
				}
				contacts.Add(ct);
			}

			for (int it = 0; it < VelocityIterations; it++)
			{
				foreach (Contact ct in contacts)
				{
					double vn = RelNormal(ct);
					double lambda = -(vn + ct.bias) / ct.kn;
					double pn = Math.Max(ct.pn + lambda, 0);
					lambda = pn - ct.pn;
					ct.pn = pn;
					ApplyImpulse(ct.a, ct.nx * lambda, ct.ny * lambda, ct.rax, ct.ray);
					ApplyImpulse(ct.b, -ct.nx * lambda, -ct.ny * lambda, ct.rbx, ct.rby);

					if (ct.friction && ct.kt > 0)
					{
						double tx = -ct.ny, ty = ct.nx;
						double vx = Vx(ct.a, ct.py) - Vx(ct.b, ct.py), vy = Vy(ct.a, ct.px) - Vy(ct.b, ct.px);
						double vt = vx * tx + vy * ty;
						double lt = -vt / ct.kt;
						double max = Friction * ct.pn;
						double pt = Math.Max(-max, Math.Min(max, ct.pt + lt));
						lt = pt - ct.pt;
						ct.pt = pt;
						ApplyImpulse(ct.a, tx * lt, ty * lt, ct.rax, ct.ray);
						ApplyImpulse(ct.b, -tx * lt, -ty * lt, ct.rbx, ct.rby);
					}
				}
			}
		}

		static double RelNormal(Contact ct)
		{
			double vx = Vx(ct.a, ct.py) - Vx(ct.b, ct.py), vy = Vy(ct.a, ct.px) - Vy(ct.b, ct.px);
			return vx * ct.nx + vy * ct.ny;
		}

		/// <summary>
		/// The middle of the overlap (or of the gap) between the two boxes; when just one of them is a
		/// turned box meeting the other with a corner, that corner (kept within the overlap).
		/// </summary>
		static void ContactPoint(Col a, Col b, int axis, out double px, out double py)
		{
			double lox = Math.Max(a.x - a.hx, b.x - b.hx), hix = Math.Min(a.x + a.hx, b.x + b.hx);
			double loy = Math.Max(a.y - a.hy, b.y - b.hy), hiy = Math.Min(a.y + a.hy, b.y + b.hy);
			px = (lox + hix) * 0.5;
			py = (loy + hiy) * 0.5;
			if (axis == 0)
			{
				return;
			}
			double ax, ay, bx, by;
			double da = axis == 2 ? (a.y >= b.y ? -1 : 1) : (a.x >= b.x ? -1 : 1);
			bool ca = Corner(a, axis, da, out ax, out ay);
			bool cb = Corner(b, axis, -da, out bx, out by);
			if (ca == cb)
			{
				return;
			}
			if (axis == 2 && hix >= lox)
			{
				px = Math.Max(lox, Math.Min(hix, ca ? ax : bx));
			}
			else if (axis == 1 && hiy >= loy)
			{
				py = Math.Max(loy, Math.Min(hiy, ca ? ay : by));
			}
		}

		/// <summary>
		/// The corner of a turned box furthest along the axis in direction dir; false for a circle or a
		/// face lying flat along the axis.
		/// </summary>
		static bool Corner(Col c, int axis, double dir, out double x, out double y)
		{
			x = c.x;
			y = c.y;
			if (c.c is CircleCollider2D)
			{
				return false;
			}
			double angle = c.asm != null ? c.asm.angle + c.la : c.la;
			double co = Cos(angle), si = Sin(angle);
			double best = double.MinValue, second = double.MinValue;
			for (int i = 0; i < 4; i++)
			{
				double lx = (i & 1) == 0 ? -c.shx : c.shx, ly = (i & 2) == 0 ? -c.shy : c.shy;
				double vx = co * lx - si * ly, vy = si * lx + co * ly;
				double d = (axis == 2 ? vy : vx) * dir;
				if (d > best)
				{
					second = best;
					best = d;
					x = c.x + vx;
					y = c.y + vy;
				}
				else if (d > second)
				{
					second = d;
				}
			}
			return best - second > Slop;
		}

		/// <summary>
		/// Pushes overlapping solid pairs apart (the lighter side more) and stops their approach on that
		/// axis. False when nothing needed it.
		/// </summary>
		static bool SolvePositions(List<KeyValuePair<Col, Col>> pairs, Dictionary<PairKey, PairInfo> touching)
		{
			bool any = false;
			foreach (KeyValuePair<Col, Col> pair in pairs)
			{
				Col a = pair.Key, b = pair.Value;
				if (!IsSolid(a, b))
				{
					continue;
				}
				double ox = a.hx + b.hx - Math.Abs(a.x - b.x);
				double oy = a.hy + b.hy - Math.Abs(a.y - b.y);
				if (ox <= Slop || oy <= Slop)
				{
					continue;
				}
				int axis = Axis(a, b, ox, oy);
				if (axis == 0)
				{
					continue;
				}
				double nx = 0, ny = 0, depth;
				if (axis == 1)
				{
					nx = a.x >= b.x ? 1 : -1;
					depth = ox - Slop;
				}
				else
				{
					ny = a.y >= b.y ? 1 : -1;
					depth = oy - Slop;
				}
				if (depth <= 0)
				{
					continue;
				}
				double px, py;
				ContactPoint(a, b, axis, out px, out py);
				double rax = a.asm != null ? px - a.asm.cx : 0, ray = a.asm != null ? py - a.asm.cy : 0;
				double rbx = b.asm != null ? px - b.asm.cx : 0, rby = b.asm != null ? py - b.asm.cy : 0;
				double ran = rax * ny - ray * nx, rbn = rbx * ny - rby * nx;
				double k = InvMass(a) + InvMass(b) + InvInertia(a) * ran * ran + InvInertia(b) * rbn * rbn;
				if (k <= 0)
				{
					continue;
				}
				RecordRel(touching, a, b, px, py);
				any = true;
				double lambda = depth / k;
				Move(a, nx * lambda, ny * lambda, ran * lambda);
				Move(b, -nx * lambda, -ny * lambda, -rbn * lambda);

				// No more approach along the axis.
				double vx = Vx(a, py) - Vx(b, py), vy = Vy(a, px) - Vy(b, px);
				double vn = vx * nx + vy * ny;
				if (vn < 0)
				{
					double j = -vn / k;
					ApplyImpulse(a, nx * j, ny * j, rax, ray);
					ApplyImpulse(b, -nx * j, -ny * j, rbx, rby);
				}
			}
			return any;
		}

		static void Move(Col c, double dx, double dy, double turn)
		{
			Assembly asm = c.asm;
			if (asm == null || !asm.dynamic)
			{
				return;
			}
			asm.cx += dx * asm.invMass;
			asm.cy += dy * asm.invMass;
			asm.angle += turn * asm.invInertia;
			asm.moved = true;
			UpdateCols(asm);
		}

		/// <summary>
		/// Solid pairs closer than the skin (overlapping on at least one axis), and overlapping trigger pairs.
		/// </summary>
		static void FindTouching(List<KeyValuePair<Col, Col>> pairs, Dictionary<PairKey, PairInfo> touching, HashSet<PairKey> triggers)
		{
			Dictionary<PairKey, PairInfo> found = new Dictionary<PairKey, PairInfo>();
			foreach (KeyValuePair<Col, Col> pair in pairs)
			{
				Col a = pair.Key, b = pair.Value;
				double ox = a.hx + b.hx - Math.Abs(a.x - b.x);
				double oy = a.hy + b.hy - Math.Abs(a.y - b.y);
				PairKey key = new PairKey(a.c, b.c);
				if (!IsSolid(a, b))
				{
					if (ox > 0 && oy > 0)
					{
						triggers.Add(key);
					}
					continue;
				}
				if (ox > -Skin && oy > -Skin && (ox > 0 || oy > 0))
				{
					PairInfo info;
					if (!touching.TryGetValue(key, out info))
					{
						info = new PairInfo();
						info.a = a;
						info.b = b;
					}
					found[key] = info;
				}
			}
			touching.Clear();
			foreach (KeyValuePair<PairKey, PairInfo> kv in found)
			{
				touching[kv.Key] = kv.Value;
			}
		}
		#endregion

		#region Write back and messages
		static void WriteBack(List<Assembly> asms)
		{
			// Parents first, so a body's own pose wins over the one it inherits.
			List<KeyValuePair<int, Rigidbody2D>> writes = new List<KeyValuePair<int, Rigidbody2D>>();
			Dictionary<Rigidbody2D, double[]> poses = new Dictionary<Rigidbody2D, double[]>(ReferenceEqualityComparer.Instance);
			foreach (Assembly asm in asms)
			{
				double c = Cos(asm.angle), s = Sin(asm.angle);
				bool joined = asm.members.Count > 1;
				for (int i = 0; i < asm.members.Count; i++)
				{
					Rigidbody2D b = asm.members[i];
					double x = asm.cx + c * asm.lx[i] - s * asm.ly[i];
					double y = asm.cy + s * asm.lx[i] + c * asm.ly[i];
					Vector2 com = b.centerOfMass;
					double ba = asm.angle + asm.la[i];
					b.m_rx = x + Cos(ba) * com.x - Sin(ba) * com.y - asm.cx;
					b.m_ry = y + Sin(ba) * com.x + Cos(ba) * com.y - asm.cy;
					b.m_root = joined ? asm.root : null;
					if (asm.moved)
					{
						poses[b] = new double[] { x, y, ba * Rad2Deg, asm.w != 0 || joined ? 1 : 0 };
						writes.Add(new KeyValuePair<int, Rigidbody2D>(Depth(b.transform), b));
					}
				}
				Rigidbody2D r = asm.root;
				r.m_vx = asm.vx;
				r.m_vy = asm.vy;
				r.m_w = asm.w;
				if (!joined)
				{
					// A lone body keeps its own centre-of-mass velocity.
					r.m_rx = 0;
					r.m_ry = 0;
				}
			}
			writes.Sort((p, q) => p.Key.CompareTo(q.Key));
			foreach (KeyValuePair<int, Rigidbody2D> w in writes)
			{
				Rigidbody2D b = w.Value;
				double[] pose = poses[b];
				Transform t = b.transform;
				Vector3 p = t.position;
				t.position = new Vector3((float)pose[0], (float)pose[1], p.z);
				Vector3 e = t.eulerAngles;
				float z = (float)pose[2];
				if (pose[3] != 0 || Math.Abs(Math.IEEERemainder(e.z - z, 360.0)) > 1e-3)
				{
					t.eulerAngles = new Vector3(e.x, e.y, z);
				}
			}
		}

		struct Message
		{
			public string name;
			public Collider2D self, other;
			public Rigidbody2D otherBody;
			public ContactPoint2D contact;
			public Vector2 rel;
			public bool hasContact;
		}

		static void Dispatch(Dictionary<PairKey, PairInfo> touching, HashSet<PairKey> triggers)
		{
			List<Message> messages = new List<Message>();
			foreach (KeyValuePair<PairKey, PairInfo> kv in touching)
			{
				if (s_touching.ContainsKey(kv.Key))
				{
					continue;
				}
				PairInfo info = kv.Value;
				Col a = info.a, b = info.b;
				double px, py;
				ContactPoint(a, b, 0, out px, out py);
				double nx = 0, ny = 0;
				double ox = a.hx + b.hx - Math.Abs(a.x - b.x), oy = a.hy + b.hy - Math.Abs(a.y - b.y);
				if (oy <= ox)
				{
					ny = a.y >= b.y ? 1 : -1;
				}
				else
				{
					nx = a.x >= b.x ? 1 : -1;
				}
				double rx = info.hasRel ? info.relX : Vx(b, py) - Vx(a, py);
				double ry = info.hasRel ? info.relY : Vy(b, px) - Vy(a, px);
				Vector2 point = new Vector2((float)px, (float)py);
				messages.Add(CollisionMessage("OnCollisionEnter2D", a, b, point, new Vector2((float)rx, (float)ry)));
				messages.Add(CollisionMessage("OnCollisionEnter2D", b, a, point, new Vector2((float)-rx, (float)-ry)));
			}
			foreach (KeyValuePair<PairKey, PairInfo> kv in s_touching)
			{
				if (touching.ContainsKey(kv.Key))
				{
					continue;
				}
				messages.Add(new Message { name = "OnCollisionExit2D", self = kv.Key.a, other = kv.Key.b, otherBody = kv.Value.b.body });
				messages.Add(new Message { name = "OnCollisionExit2D", self = kv.Key.b, other = kv.Key.a, otherBody = kv.Value.a.body });
			}
			foreach (PairKey key in triggers)
			{
				if (s_triggers.Contains(key))
				{
					continue;
				}
				messages.Add(new Message { name = "OnTriggerEnter2D", self = key.a, other = key.b });
				messages.Add(new Message { name = "OnTriggerEnter2D", self = key.b, other = key.a });
			}
			s_touching = touching;
			s_triggers = triggers;

			foreach (Message m in messages)
			{
				Send(m);
			}
		}

		static Message CollisionMessage(string name, Col self, Col other, Vector2 point, Vector2 rel)
		{
			Message m = new Message();
			m.name = name;
			m.self = self.c;
			m.other = other.c;
			m.otherBody = other.body;
			m.hasContact = true;
			m.contact.m_point = point;
			m.rel = rel;
			return m;
		}

		/// <summary>
		/// To the collider's object and to its body's object; enter messages only while both colliders
		/// are still live (an earlier message may have switched one off).
		/// </summary>
		static void Send(Message m)
		{
			bool enter = m.name != "OnCollisionExit2D";
			if (m.self.m_destroyed || (enter && (!IsLive(m.self) || !IsLive(m.other))))
			{
				return;
			}
			object arg;
			if (m.name == "OnTriggerEnter2D")
			{
				arg = m.other;
			}
			else
			{
				Collision2D col = new Collision2D();
				col.m_collider = m.other;
				col.m_rigidbody = m.otherBody;
				col.m_contacts = m.hasContact ? new ContactPoint2D[] { m.contact } : new ContactPoint2D[0];
				col.m_relativeVelocity = m.rel;
				arg = col;
			}
			GameObject go = m.self.gameObject;
			if (go.activeInHierarchy)
			{
				go.SendMessage(m.name, arg, SendMessageOptions.DontRequireReceiver);
			}
			Rigidbody2D body = m.self.m_destroyed ? null : m.self.attachedRigidbody;
			if ((object)body != null && !body.m_destroyed && !ReferenceEquals(body.gameObject, go) && body.gameObject.activeInHierarchy)
			{
				if (!enter || (IsLive(m.self) && IsLive(m.other)))
				{
					body.gameObject.SendMessage(m.name, arg, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		#endregion

		static double Cos(double a)
		{
			return Math.Cos(a);
		}

		static double Sin(double a)
		{
			return Math.Sin(a);
		}
	}
}
