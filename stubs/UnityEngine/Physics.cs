// Stands in for Unity's engine (UnityEngine): colliders, rigidbodies and the character controller
// as plain state. There is no physics world: rays hit nothing, and trigger messages are sent by
// the host.

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class CapsuleCollider : Collider { }

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
	}

	public enum CollisionFlags { None = 0, Below = 4 }

	public class CharacterController : Collider
	{
		bool grounded;

		public bool isGrounded { get { return grounded; } }

		// Moves the transform by the motion; only the world's floor, the plane y = 0 that the ground,
		// the maze and its start and finish boxes stand on, blocks it.
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 p = transform.position + motion;
			grounded = p.y <= 0f;
			if (grounded) p.y = 0f;
			transform.position = p;
			return grounded ? CollisionFlags.Below : CollisionFlags.None;
		}
	}

	public class ControllerColliderHit { }

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Transform transform { get; internal set; }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}
}
