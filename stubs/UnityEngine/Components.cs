// Stand-ins for UnityEngine's render, audio and animation components and settings, as plain state
// holders: Animator (parameters, speed, update mode), Animation (plays a clip for its length),
// AudioSource (plays its clip to the end, or loops), AudioClip, Light, Renderer and Material, TextMesh,
// ParticleSystem and the legacy ParticleEmitter/ParticleAnimator, LineRenderer, TrailRenderer,
// RenderSettings, QualitySettings, GUI (keeps the textures OnGUI drew this frame) and Gizmos (no-ops),
// Texture, Sprite. Nothing renders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }
	public enum FogMode { Linear = 1, Exponential, ExponentialSquared }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

	public class Texture : Object { public int width = 1, height = 1; }
	public class Texture2D : Texture { }
	public class Sprite : Object { public Texture2D texture = new Texture2D(); }
	public class Mesh : Object { }
	public class Shader : Object { public static Shader Find(string name) => new Shader { name = name }; }
	public class Font : Object { }

	public class AudioClip : Object { public float length = 1; }

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Color color = Color.white;
		public Texture mainTexture;
		public Shader shader;
		public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
		public Material(Material source) { color = source.color; mainTexture = source.mainTexture; shader = source.shader; foreach (var kv in source.props) props[kv.Key] = kv.Value; }
		public Material(Shader shader) { this.shader = shader; }
		public void SetFloat(string name, float v) => props[name] = v;
		public float GetFloat(string name) => props.TryGetValue(name, out object v) ? (float)v : 0;
		public void SetColor(string name, Color c) => props[name] = c;
		public Color GetColor(string name) => props.TryGetValue(name, out object v) ? (Color)v : Color.white;
		public void SetTexture(string name, Texture t) => props[name] = t;
	}

	public class Renderer : Component
	{
		bool on = true;
		Material mat;
		public bool enabled { get => on; set => on = value; }
		public Material material { get => mat ?? (mat = new Material((Shader)null)); set => mat = value; }
		public Material sharedMaterial { get => material; set => material = value; }
		public Material[] materials { get => new[] { material }; set => mat = value.Length > 0 ? value[0] : null; }
		public bool isVisible => on && gameObject.activeInHierarchy;
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; }

	public class Light : Behaviour
	{
		public float intensity = 1, range = 10;
		public Color color = Color.white;
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
		public static bool pause;
	}

	public class AudioSource : Behaviour, ITicking
	{
		public AudioClip clip = new AudioClip();
		public float volume = 1, pitch = 1, time;
		public bool loop, mute, playOnAwake = true;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; time = 0; }
		public void Play(ulong delay) => Play();
		public void PlayDelayed(float delay) => Play();
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void UnPause() { isPlaying = true; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
		/// <summary>Audio runs in real time; a clip that does not loop stops at its end.</summary>
		void ITicking.Tick() { if (isPlaying && !loop && (time += Time.unscaledDeltaTime) >= clip.length) isPlaying = false; }
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public float normalizedTime { get; internal set; }
		public float length => 1;
		public bool IsName(string name) => state == name;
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
		public RuntimeAnimatorController runtimeAnimatorController;
		/// <summary>The root motion of the playing clip, m/s (no clips here: a scene sets its model's walk).</summary>
		public Vector3 rootMotion;
		public Vector3 deltaPosition => rootMotion * Time.deltaTime;
		void ITicking.Tick() => Engine.SendToObject(gameObject, "OnAnimatorMove", null);
		public string CurrentState { get; private set; } = "";
		public void SetBool(string n, bool v) => parameters[n] = v;
		public bool GetBool(string n) => parameters.TryGetValue(n, out object v) && v is bool b && b;
		public void SetInteger(string n, int v) => parameters[n] = v;
		public int GetInteger(string n) => parameters.TryGetValue(n, out object v) && v is int i ? i : 0;
		public void SetFloat(string n, float v) => parameters[n] = v;
		public void SetFloat(string n, float v, float dampTime, float deltaTime) => parameters[n] = v;
		public float GetFloat(string n) => parameters.TryGetValue(n, out object v) && v is float f ? f : 0;
		public void SetTrigger(string n) => parameters[n] = true;
		public void ResetTrigger(string n) => parameters.Remove(n);
		public bool IsTriggerSet(string n) => GetBool(n);
		public void Play(string state) { CurrentState = state; }
		public void Play(string state, int layer) => Play(state);
		public void Play(string state, int layer, float normalizedTime) => Play(state);
		public void CrossFade(string state, float t) => Play(state);
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { state = CurrentState };
		public void Rebind() => parameters.Clear();
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1, time, length = 1, weight = 1;
		public WrapMode wrapMode;
		public float normalizedTime { get => length > 0 ? time / length : 0; set => time = value * length; }
	}

	/// <summary>The legacy Animation: a played clip runs for its length (1 s unless set) on scaled time.</summary>
	public class Animation : Behaviour, ITicking
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState playing;
		public WrapMode wrapMode;
		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState { name = name };
		public bool isPlaying => playing != null;
		public bool IsPlaying(string name) => playing?.name == name;
		public bool Play() => playing != null || Play("default");
		public bool Play(string name) { playing = this[name]; playing.time = 0; return true; }
		public void CrossFade(string name) => Play(name);
		public void Stop() { playing = null; }
		public void Stop(string name) { if (IsPlaying(name)) playing = null; }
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
		public Color color = Color.white;
		public int fontSize;
		public float characterSize = 1;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool isStopped => !isPlaying;
		public bool loop;
		public void Play() { isPlaying = true; }
		public void Play(bool withChildren) => Play();
		public void Stop() { isPlaying = false; }
		public void Stop(bool withChildren) => Stop();
		public void Pause() { isPlaying = false; }
		public void Clear() { }
		public void Emit(int count) { }
	}

	/// <summary>The legacy particle emitter (removed in Unity 2018.3; the scripts still use it).</summary>
	public class ParticleEmitter : Component
	{
		public bool emit = true, enabled = true;
		public float minEmission, maxEmission, minSize, maxSize;
		public void Emit() { }
		public void Emit(int count) { }
		public void ClearParticles() { }
	}
	public class ParticleAnimator : Component { public bool autodestruct; }

	public class LineRenderer : Renderer
	{
		readonly List<Vector3> points = new List<Vector3>();
		public bool useWorldSpace = true;
		public float startWidth = 1, endWidth = 1;
		public Color startColor = Color.white, endColor = Color.white;
		public int positionCount { get => points.Count; set { while (points.Count < value) points.Add(Vector3.zero); while (points.Count > value) points.RemoveAt(points.Count - 1); } }
		public void SetVertexCount(int n) => positionCount = n;
		public void SetPosition(int i, Vector3 p) { if (i >= points.Count) positionCount = i + 1; points[i] = p; }
		public Vector3 GetPosition(int i) => points[i];
		public void SetWidth(float s, float e) { startWidth = s; endWidth = e; }
		public void SetColors(Color s, Color e) { startColor = s; endColor = e; }
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5, startWidth = 1, endWidth;
		public void Clear() { }
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor, ambientLight;
		public static FogMode fogMode = FogMode.ExponentialSquared;
		public static float fogDensity, fogStartDistance, fogEndDistance = 300;
	}

	public static class QualitySettings
	{
		public static float shadowDistance = 150;
		public static int vSyncCount, antiAliasing;
	}

	public static class GUI
	{
		public static Color color = Color.white;
		/// <summary>Where each texture was drawn in this frame's OnGUI calls (GUI space: y down from the top).</summary>
		public static readonly List<KeyValuePair<Rect, Texture>> Drawn = new List<KeyValuePair<Rect, Texture>>();
		public static void DrawTexture(Rect position, Texture image) => Drawn.Add(new KeyValuePair<Rect, Texture>(position, image));
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) => DrawTexture(position, image);
		public static void Label(Rect position, string text) { }
		public static bool Button(Rect position, string text) => false;
		public static void Box(Rect position, string text) { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}
}
