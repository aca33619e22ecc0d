// Stand-in for the Unity engine (UnityEngine): the built-in components the scripts use. There is
// no physics, sound or rendering here; each keeps the state the scripts set, and Engine moves
// rigid bodies by their velocity.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class Collision
	{
		public GameObject gameObject;

		public Collision (GameObject other)
		{
			gameObject = other;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;

		/// <summary>
		/// Torque goes straight into angularVelocity here, with no mass, inertia or time step,
		/// where Unity applies it through its physics step.
		/// </summary>
		public void AddTorque (Vector3 torque)
		{
			angularVelocity += torque;
		}
	}

	public class Material : Object
	{
		Dictionary<string, object> properties = new Dictionary<string, object> ();

		public void SetTextureOffset (string name, Vector2 value)
		{
			properties [name] = value;
		}

		public void SetColor (string name, Color value)
		{
			properties [name] = value;
		}

		public void SetFloat (string name, float value)
		{
			properties [name] = value;
		}

		public float GetFloat (string name)
		{
			return properties.TryGetValue (name, out object value) ? (float)value : 0;
		}

		internal Material Copy ()
		{
			Material copy = (Material)MemberwiseClone ();
			copy.properties = new Dictionary<string, object> (properties);
			return copy;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material own;

		public Material material
		{
			get { return own ?? (own = new Material ()); }
		}

		internal override Component CloneFor (GameObject owner)
		{
			Renderer copy = (Renderer)base.CloneFor (owner);
			copy.own = own == null ? null : own.Copy ();
			return copy;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1;
		public float volume = 1;
		public bool loop;
		public bool isPlaying;

		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}

		/// <summary>
		/// Does nothing here, while Unity plays the clip once on this source without stopping what
		/// is already playing.
		/// </summary>
		public void PlayOneShot (AudioClip clip)
		{
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AnimationClip : Object
	{
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		string playing;

		public AnimationState this [string name]
		{
			get { return states.TryGetValue (name, out AnimationState state) ? state : null; }
		}

		public void AddClip (AnimationClip clip, string newName)
		{
			states [newName] = new AnimationState ();
		}

		public bool Play (string animation)
		{
			if (!states.ContainsKey (animation))
				return false;
			playing = animation;
			return true;
		}

		public void Stop ()
		{
			playing = null;
		}

		public bool IsPlaying (string name)
		{
			return playing == name;
		}

		internal override Component CloneFor (GameObject owner)
		{
			Animation copy = (Animation)base.CloneFor (owner);
			copy.states = new Dictionary<string, AnimationState> ();
			foreach (KeyValuePair<string, AnimationState> pair in states)
				copy.states [pair.Key] = new AnimationState { speed = pair.Value.speed };
			return copy;
		}
	}

	public class Animator : Behaviour
	{
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	public class Camera : Behaviour
	{
	}

	public class Canvas : Behaviour
	{
	}

	public class RenderTexture : Object
	{
	}

	public static class Graphics
	{
		// No renderer runs here: the blit only hands the material the frame.
		public static void Blit (RenderTexture source, RenderTexture dest, Material mat)
		{
		}
	}
}
