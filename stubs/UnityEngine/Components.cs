// Stand-ins for UnityEngine's render, audio and animation components and settings, as plain state
// holders: Animator (parameters, speed, update mode), Animation (plays a clip for its length),
// AudioSource (plays its clip to the end, or loops, while its object is shown), AudioClip, Light, Renderer and Material, TextMesh,
// the legacy ParticleEmitter/ParticleAnimator, LineRenderer, TrailRenderer,
// RenderSettings, QualitySettings, GUI (keeps the textures OnGUI drew this frame) and Gizmos (no-ops),
// Texture, Sprite. Nothing renders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AnimatorUpdateMode { Normal, UnscaledTime }
	public enum FogMode { Linear = 1, ExponentialSquared }
	public enum ScaleMode { ScaleAndCrop }
	public enum WrapMode { Loop = 2 }

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Sprite : Object { }
	public class Shader : Object { }
	public class Font : Object { }

	public class AudioClip : Object { public float length = 1; }

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Texture mainTexture;
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
		public void SetFloat(string name, float v) => props[name] = v;
	}

	public class Renderer : Component
	{
		bool on = true;
		Material mat;
		public bool enabled { get => on; set => on = value; }
		public Material material { get => mat ?? (mat = new Material((Shader)null)); set => mat = value; }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class AudioSource : Behaviour, ITicking
	{
		public AudioClip clip = new AudioClip();
		public float volume = 1, pitch = 1, time;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>A source on a hidden object or switched off does not play, as in Unity.</summary>
		public void Play() { if (isActiveAndEnabled) { isPlaying = true; time = 0; } }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		/// <summary>Audio runs in real time; a clip that does not loop stops at its end.</summary>
		void ITicking.Tick() { if (isPlaying && !loop && (time += Time.unscaledDeltaTime) >= clip.length) isPlaying = false; }
	}

	public class RuntimeAnimatorController : Object { }

	/// <summary>
	/// Keeps the parameters the scripts set; plays no animation: its root motion (deltaPosition) is
	/// the speed a scene gives it, and after the frame's updates it sends OnAnimatorMove to a script
	/// on its object that takes root motion over.
	/// </summary>
	public class Animator : Behaviour, ITicking
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public float speed = 1;
		public AnimatorUpdateMode updateMode;
		public bool applyRootMotion;
		/// <summary>The root motion of the playing clip, m/s (no clips here: a scene sets its model's walk).</summary>
		public Vector3 rootMotion;
		public Vector3 deltaPosition => rootMotion * Time.deltaTime;
		void ITicking.Tick() => Engine.SendToObject(gameObject, "OnAnimatorMove", null);
		public void SetBool(string n, bool v) => parameters[n] = v;
		public bool GetBool(string n) => parameters.TryGetValue(n, out object v) && v is bool b && b;
		public void SetInteger(string n, int v) => parameters[n] = v;
		public int GetInteger(string n) => parameters.TryGetValue(n, out object v) && v is int i ? i : 0;
		public float GetFloat(string n) => parameters.TryGetValue(n, out object v) && v is float f ? f : 0;
		public void SetTrigger(string n) => parameters[n] = true;
		public void ResetTrigger(string n) => parameters.Remove(n);
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1, time, length = 1;
		public WrapMode wrapMode;
	}

	/// <summary>The legacy Animation: a played clip runs for its length (1 s unless set) on scaled time.</summary>
	public class Animation : Behaviour, ITicking
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState playing;
		public WrapMode wrapMode;
		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState { name = name };
		public bool Play(string name) { playing = this[name]; playing.time = 0; return true; }
		void ITicking.Tick()
		{
			if (playing == null) return;
			playing.time += Time.deltaTime * playing.speed;
			if (playing.time >= playing.length && (playing.wrapMode != WrapMode.Loop && wrapMode != WrapMode.Loop)) playing = null;
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	/// <summary>The legacy particle emitter (removed in Unity 2018.3; the scripts still use it).</summary>
	public class ParticleEmitter : Component
	{
	}
	public class ParticleAnimator : Component { }

	public class LineRenderer : Renderer
	{
		readonly List<Vector3> points = new List<Vector3>();
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5;
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor;
		public static FogMode fogMode = FogMode.ExponentialSquared;
		public static float fogEndDistance = 300;
	}

	public static class QualitySettings
	{
		public static float shadowDistance = 150;
	}

	public static class GUI
	{
		/// <summary>Where each texture was drawn in this frame's OnGUI calls (GUI space: y down from the top).</summary>
		public static readonly List<KeyValuePair<Rect, Texture>> Drawn = new List<KeyValuePair<Rect, Texture>>();
		public static void DrawTexture(Rect position, Texture image) => Drawn.Add(new KeyValuePair<Rect, Texture>(position, image));
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) => DrawTexture(position, image);
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
