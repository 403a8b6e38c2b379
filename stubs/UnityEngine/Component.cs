// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (coroutines, Invoke).
using System.Collections;

namespace UnityEngine {
    public class Component : Object {
        internal GameObject _gameObject;

        public GameObject gameObject => _gameObject;
        public Transform transform => _gameObject._transform;
        public string tag => _gameObject.tag;

        public T GetComponent<T>() => _gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool p_includeInactive = false) => _gameObject.GetComponentInChildren<T>(p_includeInactive);
        public T[] GetComponentsInChildren<T>(bool p_includeInactive = false) => _gameObject.GetComponentsInChildren<T>(p_includeInactive);
    }

    public class Behaviour : Component {
        internal bool _enabled = true, _awoken, _live, _started;

        public bool enabled {
            get { return _enabled; }
            set {
                if(_enabled != value) {
                    _enabled = value;
                    if(_gameObject != null) {
                        Engine.Refresh(_gameObject);
                    }
                }
            }
        }
        public bool isActiveAndEnabled => _enabled && _gameObject != null && _gameObject.activeInHierarchy;

        // Per-frame work of engine components (Animator, Animation).
        internal virtual void Tick() { }
    }

    public class MonoBehaviour : Behaviour {
        // Runs to the first yield now; stops with the object's deactivation or destruction.
        public Coroutine StartCoroutine(IEnumerator p_routine) {
            if(!_gameObject.activeInHierarchy) {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine { _owner = this, _routine = p_routine };
            Engine._coroutines.Add(coroutine);
            Engine.Step(coroutine);
            return coroutine;
        }

        public void StopAllCoroutines() {
            foreach(Coroutine coroutine in Engine._coroutines.ToArray()) {
                if(coroutine._owner == (object)this) {
                    Engine.Finish(coroutine, false);
                }
            }
        }

        // Calls the method (private included) after p_time scaled seconds.
        public void Invoke(string p_method, float p_time) => Engine._invokes.Add((this, p_method, Time._time + p_time));
    }
}
