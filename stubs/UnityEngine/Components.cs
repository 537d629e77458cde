// Stand-in for the Unity engine's built-in components and assets (not Unity). No physics is
// simulated and nothing is rendered or heard: the host delivers collisions and triggers.
namespace UnityEngine
{
	public enum ForceMode { VelocityChange }

	public class Rigidbody : Component
	{
		private bool kinematic;
		public Vector3 velocity;
		public Vector3 angularVelocity;

		// A kinematic body is held still.
		public bool isKinematic
		{
			get { return kinematic; }
			set { kinematic = value; if (value) velocity = angularVelocity = Vector3.zero; }
		}
		public bool useGravity = true;

		public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + force; }
		public void AddTorque(Vector3 torque, ForceMode mode) { angularVelocity = angularVelocity + torque; }
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider { }

	public class CapsuleCollider : Collider { }

	public class Collision
	{
		public Collision(GameObject gameObject) { this.gameObject = gameObject; }
		public GameObject gameObject { get; private set; }
	}

	public class Camera : Behaviour { }

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer
	{
		public Material[] materials = new Material[0];
	}

	public class Material : Object { }

	public class Texture : Object { }

	// A blank placeholder of the given size.
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public int width { get; private set; }
		public int height { get; private set; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip lastPlayed;

		public void PlayOneShot(AudioClip clip)
		{
			lastPlayed = clip;
			Debug.Log("Sound: " + clip.name);
		}
	}

	// A flat terrain: its surface is at the height of its object.
	public class Terrain : Component
	{
		public static Terrain activeTerrain;

		private void Awake() { activeTerrain = this; }

		public float SampleHeight(Vector3 worldPosition) { return transform.position.y; }
	}
}
