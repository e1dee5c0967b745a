// A plain stand-in for the Unity engine, not Unity itself: animation, collider and sound
// components that keep their state and play nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum PlayMode
	{
		StopAll = 4
	}

	public class AnimationClip : Object
	{
	}

	public class AnimationState
	{
		public AnimationClip clip;
	}

	public class Animation : Component
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationClip clip;

		/// <summary>The name of the clip that plays now.</summary>
		public string playing { get; private set; }

		public void AddClip(AnimationClip clip, string newName)
		{
			clip.name = newName;
			states[newName] = new AnimationState { clip = clip };
		}

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				states.TryGetValue(name, out state);
				return state;
			}
		}

		public bool Play(string animation)
		{
			return Play(animation, PlayMode.StopAll);
		}

		public bool Play(string animation, PlayMode mode)
		{
			if (!states.ContainsKey(animation))
			{
				Console.Error.WriteLine("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			playing = animation;
			return true;
		}

		/// <summary>
		/// This stub switches to the clip at once and ignores fadeLength, unlike Unity, which
		/// blends over that time.
		/// </summary>
		public void CrossFade(string animation, float fadeLength, PlayMode mode)
		{
			Play(animation, mode);
		}
	}

	public class CapsuleCollider : Component
	{
		public float height;
	}

	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void Pause()
		{
			isPlaying = false;
		}
	}
}
