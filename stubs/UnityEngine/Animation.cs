// Stand-in for the Unity 3 engine (UnityEngine): animation clips with a length and events, and
// the Animation that plays them in scaled time. Clips move nothing: there is no art to move.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Once, Loop }

	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public int intParameter;
	}

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
		internal List<AnimationEvent> m_Events = new List<AnimationEvent>();

		public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); }
	}

	public class AnimationState
	{
		public float time, speed = 1;
		internal AnimationClip m_Clip;
		internal bool m_Playing;

		public float normalizedTime
		{
			get { return time / m_Clip.length; }
			set { time = value * m_Clip.length; }
		}
	}

	public class Animation : Behaviour
	{
		/// The clip that Play() plays.
		public AnimationClip clip;
		Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		List<string> m_Queue = new List<string>();

		public AnimationState this[string name] { get { return m_States[name]; } }

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in m_States.Values)
					if (s.m_Playing)
						return true;
				return false;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			m_States[newName] = new AnimationState { m_Clip = clip };
		}

		public bool Play()
		{
			return Play(clip.name);
		}

		/// Stops the others; a clip already playing goes on from where it is.
		public bool Play(string animation)
		{
			foreach (KeyValuePair<string, AnimationState> pair in m_States)
				if (pair.Key != animation)
					Stop(pair.Value);
			m_States[animation].m_Playing = true;
			return true;
		}

		/// Nothing is drawn, so there is nothing to blend: the clip plays at once.
		public void CrossFade(string animation, float fadeLength)
		{
			Play(animation);
		}

		/// Plays the clip once the others have stopped.
		public void PlayQueued(string animation)
		{
			if (isPlaying)
				m_Queue.Add(animation);
			else
				Play(animation);
		}

		static void Stop(AnimationState state)
		{
			state.m_Playing = false;
			state.time = 0;
		}

		/// Moves the playing clips on, sending the events they pass to this object. A clip that
		/// does not loop stops and rewinds at its end (its start when playing backwards).
		internal void Advance(float deltaTime)
		{
			foreach (AnimationState s in new List<AnimationState>(m_States.Values))
			{
				if (!s.m_Playing)
					continue;
				float from = s.time, length = s.m_Clip.length;
				s.time += deltaTime * s.speed;
				Fire(s, from, s.time);
				if (s.m_Clip.wrapMode == WrapMode.Loop && s.time >= length)
				{
					s.time -= length;
					Fire(s, 0, s.time);
				}
				else if (s.speed < 0 ? s.time <= 0 : s.time >= length)
				{
					Stop(s);
					if (!isPlaying && m_Queue.Count > 0)
					{
						string next = m_Queue[0];
						m_Queue.RemoveAt(0);
						Play(next);
					}
				}
			}
		}

		void Fire(AnimationState state, float from, float to)
		{
			foreach (AnimationEvent e in state.m_Clip.m_Events)
				if (from < e.time && e.time <= to)
					gameObject.SendMessage(e.functionName, e.intParameter);
		}
	}
}
