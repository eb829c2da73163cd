// Stand-in for the Unity engine (host): renderers, materials, colliders, text, animator, camera, audio.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }     // host side: a blank sprite
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
	}

	public class Renderer : Component
	{
		Material own;
		public bool enabled = true;
		// Each renderer has its own material (blank art: only its colours).
		public Material material { get { return own ?? (own = new Material()); } set { own = value; } }
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}


	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public float characterSize = 1f;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public struct AnimatorStateInfo
	{
		readonly string state;
		readonly float time;
		internal AnimatorStateInfo(string state, float time) { this.state = state; this.time = time; }
		public float normalizedTime { get { return time; } }
		public bool IsName(string name) { return Strip(name) == Strip(state); }
		static string Strip(string n) { return n != null && n.StartsWith("Base Layer.") ? n.Substring(11) : n; }
	}

	// No clips: a current state whose normalizedTime grows by 1 per second of scaled time.
	public class Animator : Behaviour
	{
		readonly Dictionary<string, string> transitions = new Dictionary<string, string>();
		string current = "Idle";
		internal float stateTime;
		public float speed = 1f;

		// Host side, for scene stand-ins: initial/current state and the trigger table.
		public string state { get { return current; } set { current = value; stateTime = 0f; } }
		public void AddTransition(string trigger, string toState) { transitions[trigger] = toState; }

		public void SetTrigger(string name)
		{
			string to;
			if (transitions.TryGetValue(name, out to)) state = to;
		}
		// As in Unity, playing the current state again does not restart it.
		public void Play(string stateName) { if (stateName != current) state = stateName; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(current, stateTime); }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		// Orthographic mapping: screen centre is the camera's position.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = orthographicSize, w = h * aspect;
			Vector3 local = new Vector3((p.x / Screen.width - 0.5f) * 2f * w, (p.y / Screen.height - 0.5f) * 2f * h, p.z);
			return transform.position + transform.rotation * local;
		}
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.forward); }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public AudioClip(string name, float length) { this.name = name; this.length = length; }   // host side
	}

	// No sound: only the state a script can read back.
	public class AudioSource : Behaviour
	{
		bool playing;
		float startedAt;
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying
		{
			get { return playing && (loop || clip == null || Time.unscaledTime - startedAt < clip.length); }
		}
		public void Play() { playing = true; startedAt = Time.unscaledTime; }
	}

	public class TextAsset : Object
	{
		readonly string content;
		public TextAsset(string text) { content = text; }
		public string text { get { return content; } }
	}
}
