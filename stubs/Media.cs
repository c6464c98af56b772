// Stand-in for the Unity engine's sound, animation, particles, rendering and assets (UnityEngine):
// nothing is heard or drawn; what a player would hear or see is printed as trace lines.
using System;

namespace UnityEngine
{
	public class AudioClip : Object { }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Material : Object
	{
		public void SetTextureOffset(string name, Vector2 offset) { }
		public void SetTextureScale(string name, Vector2 scale) { }
	}
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class AudioListener
	{
		public static bool pause { get; set; }
	}

	public class AudioSource : Behaviour
	{
		public float volume { get; set; } = 1f;
		void Heard(string what) { if (!AudioListener.pause) StandIn.Player.Trace("[audio] " + name + " " + what); }
		public void PlayOneShot(AudioClip clip) { Heard(clip ? clip.name : "(no clip)"); }
		public void Play() { Heard("play"); }
		public void Stop() { Heard("stop"); }
	}

	public class AnimationState
	{
		/// <summary>
		/// Fixed at one second for every clip here; Unity gives the named clip's real length.
		/// </summary>
		public float length { get { return 1f; } }
	}

	// Every clip lasts one second of game time.
	public class Animation : Behaviour
	{
		string clip;
		float started;
		public void Play(string animation)
		{
			if (IsPlaying(animation)) return;
			clip = animation;
			started = Time.time;
			StandIn.Player.Trace("[anim] " + name + " " + animation);
		}
		public bool IsPlaying(string name) { return clip == name && Time.time - started < 1f; }
		/// <summary>
		/// A new state for any name here; Unity gives null for a clip the component does not have.
		/// </summary>
		public AnimationState this[string name] { get { return new AnimationState(); } }
	}

	public class ParticleEmitter : Component
	{
		public void Emit() { StandIn.Player.Trace("[particles] " + name); }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission { get; set; } = true;
		public void Play() { StandIn.Player.Trace("[particles] " + name); }
		/// <summary>
		/// Does nothing here; Unity stops the system emitting.
		/// </summary>
		public void Stop() { }
	}

	public class Renderer : Component
	{
		bool on = true;
		public bool enabled
		{
			get { return on; }
			set
			{
				if (on != value) StandIn.Player.Trace("[render] " + name + (value ? " on" : " off"));
				on = value;
			}
		}
		internal override bool isEnabled { get { return on; } }
		public Material material { get; set; } = new Material();
	}

	public class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
	}
}
