// Stand-in for the Unity engine's built-in components and assets that the game's scripts use: plain
// state, no rendering, no sound, no physics engine (Engine.cs moves rigidbodies and checks box overlaps).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum LightShadows { None, Hard, Soft }

	public struct Ray
	{
		public Vector3 origin, direction;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get { return Engine.Objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		/// <summary>The camera that renders now (the main one, during OnWillRenderObject).</summary>
		public static Camera current { get; internal set; }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true here until Pause or Stop. In Unity it also turns false when the
		/// clip reaches its end.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode = WrapMode.Default;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
		public float time;
		public WrapMode wrapMode;
		public float length { get { return clip.length; } }
	}

	/// <summary>Legacy animation: the playing clip advances by its speed; a clip that is not looping stops at its end and the next queued clip plays.</summary>
	public class Animation : Behaviour
	{
		List<AnimationState> states = new List<AnimationState>();
		Queue<string> queued = new Queue<string>();
		AnimationState playing;

		public bool isPlaying { get { return playing != null; } }
		public bool IsPlaying(string name) { return playing != null && playing.name == name; }
		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }

		public void AddClip(AnimationClip clip, string newName)
		{
			states.Add(new AnimationState { name = newName, clip = clip, wrapMode = clip.wrapMode });
		}

		public bool Play() { return states.Count > 0 && Play(states[0].name); }
		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			queued.Clear();
			s.time = 0f;
			playing = s;
			return true;
		}

		/// <summary>
		/// The clip starts at once, and fadeLength is ignored. Unity blends into the clip over
		/// fadeLength.
		/// </summary>
		public void CrossFade(string name, float fadeLength = 0.3f) { Play(name); }
		public void Stop() { playing = null; queued.Clear(); }

		public AnimationState PlayQueued(string name)
		{
			if (playing == null) Play(name); else queued.Enqueue(name);
			return this[name];
		}

		void Update()
		{
			if (playing == null) return;
			playing.time += Time.deltaTime * playing.speed;
			if (playing.wrapMode != WrapMode.Loop && playing.wrapMode != WrapMode.PingPong && playing.wrapMode != WrapMode.ClampForever && playing.time >= playing.length)
			{
				playing = null;
				if (queued.Count > 0) { AnimationState next = this[queued.Dequeue()]; next.time = 0f; playing = next; }
			}
		}

		internal override Component CopyFor(GameObject go)
		{
			Animation copy = (Animation)base.CopyFor(go);
			copy.states = states.Select(s => new AnimationState { name = s.name, clip = s.clip, speed = s.speed, wrapMode = s.wrapMode }).ToList();
			copy.queued = new Queue<string>();
			copy.playing = null;
			return copy;
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }

		internal override Component CopyFor(GameObject go)
		{
			Animator copy = (Animator)base.CopyFor(go);
			copy.bools = new Dictionary<string, bool>(bools);
			return copy;
		}
	}

	public class Light : Behaviour
	{
		public LightShadows shadows = LightShadows.Soft;
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Vector4 GetVector(string name) { Vector4 v; vectors.TryGetValue(name, out v); return v; }
		public void SetVector(string name, Vector4 value) { vectors[name] = value; }
		public Vector2 GetTextureOffset(string name) { Vector2 v; offsets.TryGetValue(name, out v); return v; }
		public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }

		internal override Object Copy()
		{
			Material m = (Material)base.Copy();
			m.vectors = new Dictionary<string, Vector4>(vectors);
			m.offsets = new Dictionary<string, Vector2>(offsets);
			return m;
		}
	}

	/// <summary>material and materials give this renderer's own copies of its shared materials, made on first use.</summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		bool instanced;

		public Material sharedMaterial
		{
			get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
			set { sharedMaterials = new[] { value }; instanced = false; }
		}

		public Material[] materials
		{
			get
			{
				if (!instanced) { sharedMaterials = sharedMaterials.Select(m => m == null ? null : (Material)m.Copy()).ToArray(); instanced = true; }
				return sharedMaterials;
			}
			set { sharedMaterials = value; instanced = true; }
		}

		public Material material
		{
			get { return materials.Length > 0 ? materials[0] : null; }
			set { materials = new[] { value }; }
		}

		internal override Component CopyFor(GameObject go)
		{
			Renderer copy = (Renderer)base.CopyFor(go);
			copy.instanced = false;
			return copy;
		}
	}

	public class ParticleSystemRenderer : Renderer
	{
		public Mesh mesh;
	}

	public class Mesh : Object
	{
		Vector3[] points = new Vector3[0];
		public Vector3[] vertices { get { return (Vector3[])points.Clone(); } set { points = (Vector3[])value.Clone(); } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	/// <summary>A box of the given size around its object's position.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal bool Overlaps(Collider other)
		{
			Vector3 d = (transform.position + center) - (other.transform.position + other.center);
			// Boxes stay aligned to the world axes and ignore rotation and scale, unlike Unity's
			// BoxCollider, which turns and scales with its transform.
			return Math.Abs(d.x) * 2f < size.x + other.size.x && Math.Abs(d.y) * 2f < size.y + other.size.y && Math.Abs(d.z) * 2f < size.z + other.size.z;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0); }
	}
}

namespace UnityEngine.UI
{
	/// <summary>Only there so that `using UnityEngine.UI;` compiles; nothing of Unity's UI is called.</summary>
	internal static class NamespacePlaceholder { }
}
