// Stand-in for UnityEngine.Animator (named states per layer, StateMachineBehaviours) and legacy Animation (time only).
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public struct AnimatorStateInfo {
        internal string _name;
        public float normalizedTime { get; internal set; }
        /// <summary>
        /// Here the hash is the .NET hash of the bare state name, and Play must pass that same
        /// value. Unity's fullPathHash is Animator.StringToHash of the layer-qualified path, so a
        /// hash made with StringToHash finds no state in this stub.
        /// </summary>
        public int fullPathHash => _name == null ? 0 : _name.GetHashCode();
    }

    public class StateMachineBehaviour : ScriptableObject {
        public virtual void OnStateEnter(Animator p_animator, AnimatorStateInfo p_stateInfo, int p_layerIndex) { }
        public virtual void OnStateUpdate(Animator p_animator, AnimatorStateInfo p_stateInfo, int p_layerIndex) { }
    }

    // Play/CrossFade enter the state at the animator's next update; no blending, no transitions; parameters are kept and drive nothing.
    public class Animator : Behaviour {
        [Serializable]
        internal class State {
            public string m_name;
            public int m_layer;
            public float m_length;
            public StateMachineBehaviour[] m_behaviours;
        }

        class Layer {
            public State m_state, m_next;
            public float m_time, m_nextTime;
        }

        [SerializeField] List<State> _states = new List<State>();
        [NonSerialized] Dictionary<int, Layer> _layers = new Dictionary<int, Layer>();
        [NonSerialized] Dictionary<string, object> _parameters = new Dictionary<string, object>();
        public float speed = 1f;

        /// <summary>
        /// Unity's Animator has no such method, since its states come from the controller asset.
        /// Here states exist only if added this way or made by name in Find.
        /// </summary>
        public void AddState(int p_layer, string p_name, float p_length, params StateMachineBehaviour[] p_behaviours) {
            _states.Add(new State { m_name = p_name, m_layer = p_layer, m_length = p_length, m_behaviours = p_behaviours });
        }

        public void Play(int p_hash, int p_layer, float p_normalizedTime) => Enter(Find(null, p_hash, p_layer), p_normalizedTime);

        public void CrossFade(string p_name, float p_duration, int p_layer = -1, float p_normalizedTime = float.NegativeInfinity) {
            Enter(Find(p_name, null, p_layer), p_normalizedTime);
        }

        public void SetBool(string p_name, bool p_value) {
            _parameters[p_name] = p_value;
        }

        public void SetFloat(string p_name, float p_value) {
            _parameters[p_name] = p_value;
        }

        // A layer that has not played yet is in its default state: the first one declared on it, as in the controller.
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int p_layer) {
            State state = _layers.TryGetValue(p_layer, out Layer layer) && layer.m_state != null ? layer.m_state : _states.Find(s => s.m_layer == p_layer);
            return state == null ? new AnimatorStateInfo() : Info(state, state == layer?.m_state ? layer.m_time : 0f);
        }

        // By name or by hash, on the layer (any layer if below zero); a name never declared is made on first use (length 1).
        State Find(string p_name, int? p_hash, int p_layer) {
            foreach(State s in _states) {
                if((p_layer < 0 || s.m_layer == p_layer) && (p_name != null ? s.m_name == p_name : s.m_name.GetHashCode() == p_hash)) {
                    return s;
                }
            }
            // An unknown hash is ignored here without any message. For an unknown hash or name,
            // Unity warns that the state could not be found and keeps playing its current state.
            if(p_name == null) {
                return null;
            }
            var state = new State { m_name = p_name, m_layer = Math.Max(p_layer, 0), m_length = 1f, m_behaviours = new StateMachineBehaviour[0] };
            _states.Add(state);
            return state;
        }

        void Enter(State p_state, float p_time) {
            if(p_state == null) {
                return;
            }
            if(!_layers.TryGetValue(p_state.m_layer, out Layer layer)) {
                _layers[p_state.m_layer] = layer = new Layer();
            }
            // Without a time, the state already playing goes on.
            if(float.IsNegativeInfinity(p_time) && (layer.m_next ?? layer.m_state) == p_state) {
                return;
            }
            layer.m_next = p_state;
            layer.m_nextTime = float.IsNegativeInfinity(p_time) ? 0f : p_time;
        }

        static AnimatorStateInfo Info(State p_state, float p_time) => new AnimatorStateInfo { _name = p_state.m_name, normalizedTime = p_time };

        internal override void Tick() {
            foreach(var pair in new List<KeyValuePair<int, Layer>>(_layers)) {
                Layer layer = pair.Value;
                if(layer.m_next != null) {
                    layer.m_state = layer.m_next;
                    layer.m_time = layer.m_nextTime;
                    layer.m_next = null;
                    foreach(var b in layer.m_state.m_behaviours) {
                        b.OnStateEnter(this, Info(layer.m_state, layer.m_time), pair.Key);
                    }
                } else if(layer.m_state != null) {
                    layer.m_time += Time.deltaTime * speed / Math.Max(layer.m_state.m_length, 1e-6f);
                    foreach(var b in layer.m_state.m_behaviours) {
                        b.OnStateUpdate(this, Info(layer.m_state, layer.m_time), pair.Key);
                    }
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
        public float speed = 1f;
        public float time;
        public float length => clip.length;
        public float normalizedTime {
            get { return time / length; }
            set { time = value * length; }
        }
    }

    // Playing advances each state's time; a clip that reaches its end stops and rewinds.
    public class Animation : Behaviour {
        public AnimationClip clip;
        [NonSerialized] Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();

        // A clip other than this.clip is made on first access (length 1).
        public AnimationState this[string p_name] {
            get {
                if(!_states.TryGetValue(p_name, out AnimationState state)) {
                    AnimationClip stateClip = clip != null && clip.name == p_name ? clip : new AnimationClip { name = p_name };
                    _states[p_name] = state = new AnimationState { clip = stateClip };
                }
                return state;
            }
        }

        public bool Play() {
            if(clip == null) {
                return false;
            }
            foreach(var state in _states.Values) {
                state._playing = false;
            }
            this[clip.name]._playing = true;
            return true;
        }

        public void Stop() {
            foreach(var state in _states.Values) {
                state._playing = false;
                state.time = 0;
            }
        }

        public void Rewind() {
            foreach(var state in _states.Values) {
                state.time = 0;
            }
        }

        internal override void Tick() {
            foreach(var state in _states.Values) {
                if(!state._playing) {
                    continue;
                }
                state.time += Time.deltaTime * state.speed;
                if(state.time >= state.length) {
                    state._playing = false;
                    state.time = 0;
                }
            }
        }
    }
}
