// Stand-in for Unity's Animator and AnimatorStateInfo (UnityEngine): parameters and the current state, no clips.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		int hash;
		float time;

		internal AnimatorStateInfo(int nameHash, float normalizedTime)
		{
			hash = nameHash;
			time = normalizedTime;
		}

		public int nameHash { get { return hash; } }
		public float normalizedTime { get { return time; } }
	}

	// No clips exist: every state lasts one second. Time runs with the scaled game time times speed,
	// plus what Update(deltaTime) adds. A state changes only by Play or by a CrossFade running out;
	// parameters drive nothing. An animation event is a method the host or a test calls by SendMessage.
	public class Animator : Behaviour
	{
		const float StateLength = 1f;

		[NonSerialized] Dictionary<int, float> floats = new Dictionary<int, float>();
		[NonSerialized] Dictionary<int, bool> bools = new Dictionary<int, bool>();
		List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();

		float spd = 1f;
		float banked;
		float bankedAt = float.NaN;
		int state;
		float stateStart;
		int next;
		float nextStart;
		float transEnd;

		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			return (int)~crc;
		}

		// animator clock in seconds
		float Clock()
		{
			if (float.IsNaN(bankedAt)) bankedAt = Time.time;
			return banked + (Time.time - bankedAt) * spd;
		}

		void Bank()
		{
			banked = Clock();
			bankedAt = Time.time;
		}

		void Settle()
		{
			if (next != 0 && Clock() >= transEnd)
			{
				state = next;
				stateStart = nextStart;
				next = 0;
			}
		}

		public float speed
		{
			get { return spd; }
			set { Bank(); spd = value; }
		}

		public void Update(float deltaTime)
		{
			Bank();
			banked += deltaTime * spd;
			Settle();
		}

		public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
		public void SetBool(int id, bool value) { bools[id] = value; }
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public bool GetBool(int id) { bool v; return bools.TryGetValue(id, out v) && v; }

		public void SetFloat(int id, float value) { floats[id] = value; }
		public float GetFloat(int id) { float v; return floats.TryGetValue(id, out v) ? v : 0f; }

		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { Play(StringToHash(stateName), layer, normalizedTime); }

		public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			state = stateNameHash;
			next = 0;
			stateStart = Clock() - (float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * StateLength);
		}

		public void CrossFade(int stateNameHash, float transitionDuration, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			Settle();
			if (transitionDuration <= 0f) { Play(stateNameHash, layer, normalizedTime); return; }
			next = stateNameHash;
			nextStart = Clock() - (float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * StateLength);
			transEnd = Clock() + transitionDuration * StateLength;
		}

		public bool IsInTransition(int layerIndex)
		{
			Settle();
			return next != 0;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			Settle();
			return new AnimatorStateInfo(state, (Clock() - stateStart) / StateLength);
		}

		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
		{
			Settle();
			return next == 0 ? new AnimatorStateInfo() : new AnimatorStateInfo(next, (Clock() - nextStart) / StateLength);
		}

		// Host hook (not Unity API): attaches a state machine behaviour, as the controller asset would.
		public void AddBehaviour(StateMachineBehaviour behaviour)
		{
			if (!behaviours.Contains(behaviour)) behaviours.Add(behaviour);
		}

		// Host hook (not Unity API): the current state has ended; its behaviours get OnStateExit.
		// The state itself stays as it is (no controller decides what comes next).
		public void ExitState()
		{
			AnimatorStateInfo info = GetCurrentAnimatorStateInfo(0);
			foreach (StateMachineBehaviour b in behaviours.ToArray())
				if (b) b.OnStateExit(this, info, 0);
		}
	}
}
