// Plain stand-in for the Unity engine: animation states of blank clips, audio sources, rendering
// values, the screen and the camera's plain perspective projection. No art exists, so clips,
// textures and materials are blank placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Once = 1, Loop = 2, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum AnimationBlendMode { Blend = 0 }

	public sealed class AnimationState
	{
		internal const float BlankClipLength = 1f;
		internal bool playing;
		public WrapMode wrapMode = WrapMode.Once;
		public int layer;
		public float speed = 1f;
		public float time;
		public AnimationBlendMode blendMode;
		/// <summary>
		/// Every clip lasts one second here, while Unity gives the length of the state's clip.
		/// </summary>
		public float length { get { return BlankClipLength; } }
		public void AddMixingTransform(Transform mix) { }
	}

	public sealed class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				// A name with no state gets a new blank state here, so it can be played and
				// stepped. In Unity the indexer gives null for such a name.
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}

		/// <summary>
		/// This always returns true here, while Unity returns false when the animation cannot be
		/// played.
		/// </summary>
		public bool Play(string animation) { CrossFade(animation, 0, PlayMode.StopSameLayer); return true; }
		/// <summary>
		/// The fade length is ignored: the other states stop at once instead of fading out as they
		/// do in Unity.
		/// </summary>
		public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer)
		{
			AnimationState s = this[animation];
			foreach (AnimationState other in states.Values)
				if (other != s && (mode == PlayMode.StopAll || other.layer == s.layer)) { other.playing = false; other.time = 0; }
			Blend(animation, 1f, fadeLength);
		}
		public void Blend(string animation, float targetWeight = 1f, float fadeLength = 0.3f)
		{
			AnimationState s = this[animation];
			if (!s.playing) { s.playing = true; s.time = 0; }
		}
		public void Stop(string name) { this[name].playing = false; this[name].time = 0; }
		public void Stop() { foreach (AnimationState s in states.Values) { s.playing = false; s.time = 0; } }
		public bool IsPlaying(string name) { return states.ContainsKey(name) && states[name].playing; }

		internal override void Tick(float deltaTime, float unscaledDeltaTime)
		{
			if (!isEnabled) return;
			foreach (AnimationState s in states.Values)
			{
				if (!s.playing) continue;
				s.time += deltaTime * s.speed;
				if (s.time < s.length) continue;
				if (s.wrapMode == WrapMode.Loop) s.time %= s.length;
				else if (s.wrapMode == WrapMode.ClampForever) s.time = s.length;
				else { s.playing = false; s.time = 0; }
			}
		}

		internal override void CopyTo(Component clone, Func<object, object> remap)
		{
			Animation a = (Animation)clone;
			a.isEnabled = isEnabled;
			foreach (var pair in states)
				a.states[pair.Key] = new AnimationState { wrapMode = pair.Value.wrapMode, layer = pair.Value.layer, speed = pair.Value.speed, blendMode = pair.Value.blendMode };
		}
	}

	public sealed class AudioClip : Object
	{
		internal float length = 1f;
	}

	public enum AudioSpeakerMode { Raw = 0, Mono = 1 }

	public sealed class AudioSettings
	{
		public static AudioSpeakerMode speakerMode { get; set; } = AudioSpeakerMode.Raw;
	}

	// Plays its clip for the clip's length in real time; a missing clip plays nothing.
	public sealed class AudioSource : Behaviour
	{
		internal bool loop, playing;
		internal float playedTime;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool isPlaying { get { return playing && clip != null && (loop || playedTime < clip.length); } }
		public void Play() { playing = true; playedTime = 0; }

		internal override void Tick(float deltaTime, float unscaledDeltaTime)
		{
			if (playing) playedTime += unscaledDeltaTime;
		}
	}

	public class Texture : Object
	{
		internal int pixelWidth = 64, pixelHeight = 64;
	}

	public sealed class Texture2D : Texture
	{
		public int width { get { return pixelWidth; } }
		public int height { get { return pixelHeight; } }
	}

	public sealed class Material : Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; } = new Vector2(1, 1);
		/// <summary>
		/// Values set by name are only stored. Unlike Unity, setting "_Color" here leaves the color
		/// property unchanged.
		/// </summary>
		public void SetColor(string propertyName, Color value) { values[propertyName] = value; }
		public void SetFloat(string propertyName, float value) { values[propertyName] = value; }
		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			if (propertyName == "_MainTex") mainTextureOffset = offset;
			values[propertyName + "Offset"] = offset;
		}
		internal Material Copy()
		{
			Material m = new Material { objectName = objectName, color = color, mainTexture = mainTexture, mainTextureOffset = mainTextureOffset, mainTextureScale = mainTextureScale };
			foreach (var pair in values) m.values[pair.Key] = pair.Value;
			return m;
		}
	}

	public class Renderer : Component
	{
		internal bool isEnabled = true;
		internal Material sharedMaterial, ownMaterial;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		// Like Unity, the first use makes this renderer its own copy of the shared material.
		public Material material
		{
			get { return ownMaterial ?? (ownMaterial = sharedMaterial != null ? sharedMaterial.Copy() : new Material()); }
			set { ownMaterial = value; }
		}
		internal override void CopyTo(Component clone, Func<object, object> remap)
		{
			base.CopyTo(clone, remap);
			Renderer r = (Renderer)clone;
			r.ownMaterial = null;
			r.sharedMaterial = ownMaterial ?? sharedMaterial;
		}
	}

	public sealed class TrailRenderer : Renderer
	{
		public float time { get; set; } = 1f;
	}

	public sealed class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	// Like Unity, a copy draws with its original's font material, shared by every copy.
	public sealed class GUIText : Behaviour
	{
		Material ownMaterial;
		public string text { get; set; } = "";
		public Material material { get { return ownMaterial ?? (ownMaterial = new Material()); } set { ownMaterial = value; } }
		internal override void CopyTo(Component clone, Func<object, object> remap)
		{
			base.CopyTo(clone, remap);
			((GUIText)clone).ownMaterial = material;
		}
	}

	public sealed class ParticleEmitter : Component
	{
		public bool emit { get; set; } = true;
	}

	public sealed class ParticleSystem : Component
	{
		public float emissionRate { get; set; } = 10f;
	}

	public sealed class NavMeshAgent : Behaviour
	{
		/// <summary>
		/// Setting a destination moves nothing here, whereas Unity's agent would path toward it.
		/// </summary>
		public Vector3 destination { get; set; }
	}

	public sealed class Shader : Object
	{
		public static void WarmupAllShaders() { }
	}

	public enum ScreenOrientation { LandscapeLeft = 3 }

	public sealed class Screen
	{
		/// <summary>
		/// The screen is fixed at 960 by 640 here, while Unity gives the real window size.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
		public static ScreenOrientation orientation { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
	}

	public sealed class TouchScreenKeyboard
	{
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
	}

	public enum FullScreenMovieControlMode { CancelOnInput = 1 }

	// No video here: the movie ends at once.
	public sealed class Handheld
	{
		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { }
	}

	// A plain perspective camera: 60 degrees of vertical view, looking along its forward.
	public sealed class Camera : Behaviour
	{
		internal float fieldOfView = 60f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in World.objects)
					if (go.activeSelf && go.tag == "MainCamera" && go.GetComponent(typeof(Camera)) is Camera cam && cam.isEnabled) return cam;
				return null;
			}
		}

		float TanHalf { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 local = new Vector3((position.x / Screen.width * 2 - 1) * TanHalf * Aspect, (position.y / Screen.height * 2 - 1) * TanHalf, 1);
			return new Ray(transform.position, transform.rotation * local);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 local = new Vector3((position.x * 2 - 1) * TanHalf * Aspect * position.z, (position.y * 2 - 1) * TanHalf * position.z, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			if (Math.Abs(local.z) < 1e-6f) local.z = 1e-6f;
			return new Vector3((local.x / (local.z * TanHalf * Aspect) + 1) * 0.5f * Screen.width,
				(local.y / (local.z * TanHalf) + 1) * 0.5f * Screen.height, local.z);
		}
	}
}
