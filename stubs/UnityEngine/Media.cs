// Stand-in for the Unity 4 engine (UnityEngine): legacy animation, audio, renderers, textures and
// cameras. Not the engine: a plain replacement with the members that the game and its host call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		internal AnimationClip clip;
		internal bool playing;
		public float speed = 1;
		public float time;
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				states.TryGetValue(name, out state);
				return state;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { clip = clip, wrapMode = clip.wrapMode };
		}

		/// Stops the others; a state that is already playing goes on from where it is.
		public bool Play(string name)
		{
			AnimationState state = this[name];
			if (state == null)
			{
				return false;
			}
			foreach (AnimationState other in states.Values.Where(s => s != state))
			{
				other.playing = false;
				other.time = 0;
			}
			if (!state.playing)
			{
				state.playing = true;
				state.time = 0;
			}
			return true;
		}

		public void CrossFade(string name) { Play(name); }

		public bool IsPlaying(string name)
		{
			AnimationState state = this[name];
			return state != null && state.playing;
		}

		public void Stop()
		{
			foreach (AnimationState state in states.Values)
			{
				state.playing = false;
				state.time = 0;
			}
		}

		// Time runs by speed; a clip that does not loop stops when its length has passed.
		internal void advance(float deltaTime)
		{
			if (!enabled)
			{
				return;
			}
			foreach (AnimationState state in states.Values.Where(s => s.playing))
			{
				state.time += deltaTime * state.speed;
				bool loops = state.wrapMode == WrapMode.Loop || state.wrapMode == WrapMode.PingPong || state.wrapMode == WrapMode.ClampForever;
				if (!loops && state.time >= state.clip.length)
				{
					state.playing = false;
					state.time = 0;
				}
			}
		}

		internal override Component copy()
		{
			Animation copy = (Animation)base.copy();
			copy.states = states.ToDictionary(s => s.Key, s => new AnimationState { clip = s.Value.clip, speed = s.Value.speed, wrapMode = s.Value.wrapMode });
			return copy;
		}
	}

	public class AudioClip : Object
	{
		public float length;

		// Seconds of sound in a PCM WAV file: the data chunk's size over the bytes per second.
		internal static float wavLength(byte[] wav)
		{
			int bytesPerSecond = BitConverter.ToInt32(wav, 28);
			for (int i = 12; i + 8 <= wav.Length; i += 8 + BitConverter.ToInt32(wav, i + 4))
			{
				if (wav[i] == 'd' && wav[i + 1] == 'a' && wav[i + 2] == 't' && wav[i + 3] == 'a')
				{
					return (float)BitConverter.ToInt32(wav, i + 4) / bytesPerSecond;
				}
			}
			return 0;
		}
	}

	public class AudioSource : Behaviour
	{
		bool playing;
		float played;
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;

		public bool isPlaying { get { return playing && enabled; } }

		public void Play()
		{
			playing = enabled && clip != null;
			played = 0;
		}

		public void Stop() { playing = false; }

		// A sound plays until Stop or, when it does not loop, until its clip's length has passed.
		internal void advance(float seconds)
		{
			played += seconds;
			if (playing && !loop && played >= clip.length)
			{
				playing = false;
			}
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public int width, height;

		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Font : Object
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material[] materials = { new Material() };

		public Material material { get { return materials[0]; } set { materials[0] = value; } }
	}

	public class Camera : Behaviour
	{
		/// The first enabled camera.
		public static Camera main { get { return Engine.all<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy); } }
	}
}
