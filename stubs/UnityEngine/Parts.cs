// Stand-in for the Unity engine's physics, rendering and sound parts. They hold state only: there
// is no simulation, no drawing and no sound. Contacts come from the example's hit command, which
// sends OnCollisionEnter and OnTriggerEnter to the object that is touched.
using System;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity = Vector3.zero;
		public bool useGravity = true;
		public bool isKinematic;

		/// <summary>A unit mass: the force is added to the velocity.</summary>
		public void AddForce(Vector3 force) { velocity = velocity + force; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}

	public class CharacterController : Collider
	{
		/// <summary>Moves the transform by the world motion; nothing collides.</summary>
		public void Move(Vector3 motion) { transform.position = transform.position + motion; }
	}

	public class Collision
	{
		public Collision(GameObject other) { gameObject = other; }

		public GameObject gameObject { get; }
	}

	public class Texture : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		public Vector2 mainTextureOffset;

		public void SetTexture(string propertyName, Texture texture)
		{
			if (propertyName == "_MainTex") mainTexture = texture;
		}
	}

	public class Renderer : Component
	{
		Material mMaterial;

		public Material material { get { return mMaterial ?? (mMaterial = new Material { name = name }); } set { mMaterial = value; } }
	}

	public class Light : Behaviour
	{
		public float intensity = 1.0f;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1.0f;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Debug.Log("AudioSource::Play " + (clip ? clip.name : "nothing") + (loop ? " (loop)" : ""));
		}

		public void Stop()
		{
			isPlaying = false;
			Debug.Log("AudioSource::Stop " + (clip ? clip.name : "nothing"));
		}
	}
}
