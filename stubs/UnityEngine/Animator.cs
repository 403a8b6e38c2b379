// Stand-in for UnityEngine.Animator (named states per layer, StateMachineBehaviours, parameters kept) and legacy Animation (time only).
using System;
using System.Collections.Generic;

namespace UnityEngine {
public struct AnimatorStateInfo {
	internal string _name;
	public float normalizedTime { get; internal set; }
	public float length { get; internal set; }
	public int fullPathHash { get { return _name == null ? 0 : _name.GetHashCode(); } }
	public bool IsName(string p_name) { return _name == p_name; }
}

public class StateMachineBehaviour : ScriptableObject {
	public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {}
	public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {}
	public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {}
}

// Play/CrossFade enter the state at the animator's next update; no blending, no transitions.
public class Animator : Behaviour {
	[Serializable]
	internal class State {
		public string m_name;
		public int m_layer;
		public float m_length;
		public StateMachineBehaviour[] m_behaviours;
	}
	class Layer { public State m_state, m_next; public float m_time, m_nextTime; }

	[SerializeField] List<State> _states = new List<State>();
	[NonSerialized] Dictionary<int, Layer> _layers = new Dictionary<int, Layer>();
	[NonSerialized] Dictionary<string, object> _params = new Dictionary<string, object>();
	public float speed = 1f;

	public void AddState(int p_layer, string p_name, float p_length, params StateMachineBehaviour[] p_behaviours) {
		_states.Add(new State { m_name = p_name, m_layer = p_layer, m_length = p_length, m_behaviours = p_behaviours });
	}

	public void Play(string p_name, int p_layer = -1, float p_normalizedTime = float.NegativeInfinity) { Enter(Find(p_name, null, p_layer), p_normalizedTime); }
	public void Play(int p_hash, int p_layer = -1, float p_normalizedTime = float.NegativeInfinity) { Enter(Find(null, p_hash, p_layer), p_normalizedTime); }
	public void CrossFade(string p_name, float p_duration, int p_layer = -1, float p_normalizedTime = float.NegativeInfinity) { Play(p_name, p_layer, p_normalizedTime); }

	public void SetBool(string p_name, bool p_value) { _params[p_name] = p_value; }
	public bool GetBool(string p_name) { return _params.TryGetValue(p_name, out object v) && v is bool bValue && bValue; }
	public void SetFloat(string p_name, float p_value) { _params[p_name] = p_value; }

	// A layer that has not played yet is in its default state: the first one declared on it, as in the controller.
	public AnimatorStateInfo GetCurrentAnimatorStateInfo(int p_layer) {
		State s = _layers.TryGetValue(p_layer, out Layer l) && l.m_state != null ? l.m_state : _states.Find(x => x.m_layer == p_layer);
		return s == null ? new AnimatorStateInfo() : Info(s, s == l?.m_state ? l.m_time : 0f);
	}

	// A state never declared is made on first use (length 1).
	State Find(string p_name, int? p_hash, int p_layer) {
		foreach(State s in _states) {
			if((p_layer < 0 || s.m_layer == p_layer) && (p_name != null ? s.m_name == p_name : s.m_name.GetHashCode() == p_hash)) { return s; }
		}
		if(p_name == null) { return null; }
		var newValue = new State { m_name = p_name, m_layer = Math.Max(p_layer, 0), m_length = 1f, m_behaviours = new StateMachineBehaviour[0] };
		_states.Add(newValue);
		return newValue;
	}

	void Enter(State p_state, float p_time) {
		if(p_state == null) { return; }
		if(!_layers.TryGetValue(p_state.m_layer, out Layer l)) { _layers[p_state.m_layer] = l = new Layer(); }
		// Without a time, the state already playing goes on.
		if(float.IsNegativeInfinity(p_time) && (l.m_next ?? l.m_state) == p_state) { return; }
		l.m_next = p_state;
		l.m_nextTime = float.IsNegativeInfinity(p_time) ? 0f : p_time;
	}

	static AnimatorStateInfo Info(State p_s, float p_time) { return new AnimatorStateInfo { _name = p_s.m_name, normalizedTime = p_time, length = p_s.m_length }; }

	internal override void Tick() {
		foreach(var kv in new List<KeyValuePair<int, Layer>>(_layers)) {
			Layer l = kv.Value;
			if(l.m_next != null) {
				if(l.m_state != null) { foreach(var bValue in l.m_state.m_behaviours) { bValue.OnStateExit(this, Info(l.m_state, l.m_time), kv.Key); } }
				l.m_state = l.m_next; l.m_time = l.m_nextTime; l.m_next = null;
				foreach(var bValue in l.m_state.m_behaviours) { bValue.OnStateEnter(this, Info(l.m_state, l.m_time), kv.Key); }
			} else if(l.m_state != null) {
				l.m_time += Time.deltaTime * speed / Math.Max(l.m_state.m_length, 1e-6f);
				foreach(var bValue in l.m_state.m_behaviours) { bValue.OnStateUpdate(this, Info(l.m_state, l.m_time), kv.Key); }
			}
		}
	}
}

public class AnimationClip : Object {
	public float length = 1f;
}

public class AnimationState {
	internal bool _playing;
	public AnimationClip clip { get; internal set; }
	public string name { get { return clip.name; } }
	public float speed = 1f;
	public float time;
	public float length { get { return clip.length; } }
	public float normalizedTime { get { return time / length; } set { time = value * length; } }
}

// Playing advances each state's time; a clip that reaches its end stops and rewinds.
public class Animation : Behaviour {
	public AnimationClip clip;
	[SerializeField] List<AnimationClip> _clips = new List<AnimationClip>();
	[NonSerialized] Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();

	public void AddClip(AnimationClip p_clip, string p_name) {
		_clips.Add(p_clip.name == p_name ? p_clip : new AnimationClip { name = p_name, length = p_clip.length });
	}

	// A clip not known yet is made on first access (length 1).
	public AnimationState this[string p_name] {
		get {
			if(!_states.TryGetValue(p_name, out AnimationState s)) {
				AnimationClip clipValue = clip != null && clip.name == p_name ? clip : _clips.Find(c => c.name == p_name) ?? new AnimationClip { name = p_name };
				_states[p_name] = s = new AnimationState { clip = clipValue };
			}
			return s;
		}
	}
	public bool isPlaying { get { foreach(var s in _states.Values) { if(s._playing) { return true; } } return false; } }
	public bool Play() { return clip != null && Play(clip.name); }
	public bool Play(string p_name) {
		foreach(var s in _states.Values) { s._playing = false; }
		this[p_name]._playing = true;
		return true;
	}
	public void Stop() { foreach(var s in _states.Values) { s._playing = false; s.time = 0; } }
	public void Rewind() { foreach(var s in _states.Values) { s.time = 0; } }

	internal override void Tick() {
		foreach(var s in _states.Values) {
			if(!s._playing) { continue; }
			s.time += Time.deltaTime * s.speed;
			if(s.time >= s.length) { s._playing = false; s.time = 0; }
		}
	}
}
}
