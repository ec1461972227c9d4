// Stand-in for the Unity engine (not the engine itself): renderers, materials, lights, sound, animation,
// particles and screen text. No drawing and no sound: each holds the values that the scripts set and read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		public readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public readonly Dictionary<string, Vector2> textureOffsets = new Dictionary<string, Vector2>();
		public Material() { }
		/// <summary>
		/// Unity's copy takes every property of the source material, but this one keeps only name,
		/// color and mainTextureOffset, so textures and texture offsets start out empty.
		/// </summary>
		public Material(Material source) { name = source.name; color = source.color; mainTextureOffset = source.mainTextureOffset; }
		public void SetTexture(string property, Texture t) { textures[property] = t; }
		public void SetTextureOffset(string property, Vector2 offset) { textureOffsets[property] = offset; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		public Material[] sharedMaterials;
		public Vector3 size = Vector3.one;
		[NonSerialized] bool own;
		// As in Unity, the material that a script touches is this renderer's own copy.
		public Material material
		{
			get
			{
				if (!own) { sharedMaterial = sharedMaterial ? new Material(sharedMaterial) : new Material(); own = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; own = true; }
		}
		public Material[] materials
		{
			// Unity hands back its own copies of each material, but this stub returns the same
			// Material objects in a new array.
			get { return sharedMaterials != null ? (Material[])sharedMaterials.Clone() : new[] { material }; }
			set { sharedMaterials = value; }
		}
		/// <summary>
		/// Unlike Unity, no mesh is used: the box is the size field times lossyScale around the
		/// position, and rotation is ignored.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale)); } }
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 p) { positions[index] = p; }
	}

	public class Light : Behaviour { public float intensity = 1; public Color color = Color.white; }
	public class Projector : Behaviour { public Material material; }
	public class Camera : Behaviour { }

	public class ParticleEmitter : Component { public bool emit = true; }

	public class AnimationClip : Object { public float length = 1; }
	public class AnimationState { public float speed = 1; public AnimationClip clip; }

	public class Animation : Behaviour
	{
		public AnimationClip[] clips = new AnimationClip[0];
		public string playing;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip GetClip(string name) { return clips.FirstOrDefault(c => c && c.name == name); }
		public void CrossFade(string name) { if (GetClip(name)) playing = name; }
		public bool Play(string name) { CrossFade(name); return GetClip(name); }
		public AnimationState this[string name]
		{
			get
			{
				if (!GetClip(name)) return null;
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { clip = GetClip(name) };
				return s;
			}
		}
	}

	public class AudioClip : Object { public float length = 1; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, isPlaying;
		public static readonly List<AudioClip> playedAtPoint = new List<AudioClip>();
		public void Play() { isPlaying = clip; }
		public void Stop() { isPlaying = false; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { playedAtPoint.Add(clip); }
	}

	public class AudioListener : Behaviour { public static float volume = 1; }

	public class TextMesh : Component { public string text = ""; }

	public class GUIElement : Behaviour
	{
		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
		public virtual Rect GetScreenRect() { return new Rect(0, 0, 0, 0); }
	}
	public class GUIText : GUIElement { public string text = ""; public Vector2 pixelOffset; }
	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Rect pixelInset;
		// Placed as the editor places it: pixelInset around the object's position on the screen (0-1).
		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}
}
