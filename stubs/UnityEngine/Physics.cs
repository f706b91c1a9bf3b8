// Stand-in for the Unity engine (not Unity's code): colliders as spheres, sphere casts, rigid
// bodies, cameras and navigation agents, with no physics simulation beyond what the scripts ask.
using System.Linq;

namespace UnityEngine {
	public class Collider : Behaviour {
		public bool isTrigger;
		public float radius = 0.5f;
	}

	public class CapsuleCollider : Collider { }

	public enum ForceMode { Impulse }

	public class Rigidbody : Component {
		public bool useGravity = true;
		public float mass = 1;
		public Vector3 velocity;
		public void AddForce(Vector3 force, ForceMode mode) { velocity += force / mass; }
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
		public Rigidbody rigidbody { get { return collider ? collider.GetComponent<Rigidbody>() : null; } }
	}

	public static class Physics {
		/// <summary>
		/// The nearest active collider in the layer mask that a sphere swept along the direction
		/// meets; one that the sphere already overlaps where it starts is not hit.
		/// </summary>
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = default(RaycastHit);
			Vector3 d = direction.normalized;
			foreach (Collider c in Engine.Active<Collider>()) {
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 oc = c.transform.position - origin;
				float reach = c.radius + radius, along = Vector3.Dot(oc, d), h = reach * reach - (Vector3.Dot(oc, oc) - along * along);
				if (oc.magnitude <= reach || along < 0 || h < 0) continue;
				float t = along - System.MathF.Sqrt(h);
				if (t <= maxDistance && (!hitInfo.collider || t < hitInfo.distance)) hitInfo = new RaycastHit { collider = c, distance = t };
			}
			return hitInfo.collider;
		}
	}

	public class Camera : Behaviour {
		/// <summary>The active camera tagged "MainCamera".</summary>
		public static Camera main { get { return Engine.Active<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); } }
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, transform.forward); }
	}

	/// <summary>Moves its object straight toward its destination at its speed, unless stopped, until within the stopping distance.</summary>
	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		public float stoppingDistance;
		Vector3? destination;
		bool stopped;

		public bool SetDestination(Vector3 target) { destination = target; return true; }
		public void Stop() { stopped = true; }
		public void Resume() { stopped = false; }
		internal void Move(float dt) {
			if (stopped || destination == null || Vector3.Distance(transform.position, destination.Value) <= stoppingDistance) return;
			Vector3 d = destination.Value - transform.position;
			transform.rotation = Quaternion.Euler(0, System.MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
			transform.position = Vector3.MoveTowards(transform.position, destination.Value, speed * dt);
		}
	}
}
