// Stand-in for Unity 4's Animation, AnimationState, AnimationClip and AnimationEvent (engine not
// available here): named clips with lengths the host gives; states whose time runs by speed each
// frame, stopping, wrapping or holding by wrap mode; no poses are computed.
using System.Collections.Generic;

namespace UnityEngine
{

	public class AnimationClip : Object
	{
		float clipLength;
		public AnimationClip(string name, float length) { this.name = name; clipLength = length; }
		public float length { get { return clipLength; } }
	}

	public class AnimationEvent
	{
		public float time { get; set; }
		public string functionName { get; set; }
	}

	public class AnimationState
	{
		internal Animation owner;
		internal bool queued;
		public string name { get; set; }
		public AnimationClip clip { get; internal set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		public int layer { get; set; }
		public bool enabled { get; set; }
		public float weight { get; set; }
		public float length { get { return clip != null ? clip.length : 0f; } }
		public float normalizedTime
		{
			get { return length > 0 ? time / length : 0f; }
			set { time = value * length; }
		}

		internal WrapMode Mode
		{
			get
			{
				WrapMode m = wrapMode != WrapMode.Default ? wrapMode : owner != null ? owner.wrapMode : WrapMode.Default;
				return m == WrapMode.Default ? WrapMode.Once : m;
			}
		}

		internal AnimationState Copy(Animation to)
		{
			var s = (AnimationState)MemberwiseClone();
			s.owner = to;
			return s;
		}
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public WrapMode wrapMode = WrapMode.Default;
		List<AnimationState> states = new List<AnimationState>();
		bool autoPlayed;

		public AnimationState this[string name]
		{
			get { foreach (AnimationState s in states) if (s.name == name) return s; return null; }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = this[newName];
			if (s != null) { s.clip = clip; return; }
			states.Add(new AnimationState { owner = this, name = newName, clip = clip });
		}

		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s != null ? s.clip : null; }

		void AutoPlay()
		{
			if (autoPlayed) return;
			autoPlayed = true;
			if (clip != null) Play();
		}

		public bool Play()
		{
			autoPlayed = true;
			if (clip == null) return false;
			AnimationState s = null;
			foreach (AnimationState x in states) if (x.clip == clip) { s = x; break; }
			if (s == null) { AddClip(clip, clip.name); s = this[clip.name]; }
			return Play(s.name);
		}

		public bool Play(string animation)
		{
			AutoPlay();
			AnimationState s = this[animation];
			if (s == null) return false;
			Start(s);
			return true;
		}

		// The fade is instant.
		public void CrossFade(string animation) { Play(animation); }

		/// <summary>
		/// Unity queues a duplicate of the state and returns that copy. Here the named state itself
		/// is marked queued and returned, so any change to the result changes that state.
		/// </summary>
		public AnimationState CrossFadeQueued(string animation)
		{
			AutoPlay();
			AnimationState s = this[animation];
			if (s == null) return null;
			if (!LayerBusy(s)) Start(s);
			else s.queued = true;
			return s;
		}

		bool LayerBusy(AnimationState s)
		{
			foreach (AnimationState x in states) if (x != s && x.enabled && x.layer == s.layer) return true;
			return false;
		}

		void Start(AnimationState s)
		{
			foreach (AnimationState x in states)
				if (x != s && x.enabled && x.layer == s.layer) StopState(x);
			if (!s.enabled) s.time = 0;
			s.enabled = true;
			s.weight = 1;
			s.queued = false;
		}

		static void StopState(AnimationState s) { s.enabled = false; s.time = 0; s.queued = false; }

		public void Stop() { AutoPlay(); foreach (AnimationState s in states) StopState(s); }
		/// <summary>
		/// Sample and SyncLayer do nothing here. In Unity, Sample applies the current states' poses
		/// at once, and SyncLayer keeps the layer's animations in step.
		/// </summary>
		public void Sample() { }
		public void SyncLayer(int layer) { }

		public bool IsPlaying(string name) { AutoPlay(); AnimationState s = this[name]; return s != null && s.enabled; }

		public bool isPlaying
		{
			get { AutoPlay(); foreach (AnimationState s in states) if (s.enabled) return true; return false; }
		}

		internal void Step(float dt)
		{
			AutoPlay();
			foreach (AnimationState s in states.ToArray())
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				WrapMode m = s.Mode;
				if ((m == WrapMode.Once) && (s.speed >= 0 ? s.time >= s.length : s.time <= 0)) StopState(s);
			}
			foreach (AnimationState s in states.ToArray())
				if (s.queued && !LayerBusy(s)) Start(s);
		}

		internal override void CopyFrom(Component source, System.Func<Object, Object> remap)
		{
			base.CopyFrom(source, remap);
			Animation src = (Animation)source;
			states = new List<AnimationState>();
			foreach (AnimationState s in src.states) states.Add(s.Copy(this));
			autoPlayed = false;
		}
	}

	public static partial class Host
	{
		static partial void AnimationStep(float dt)
		{
			foreach (Animation a in new List<Animation>(All<Animation>()))
				if ((bool)a && a.enabled && (bool)a.gameObject) a.Step(dt);
		}
	}
}
