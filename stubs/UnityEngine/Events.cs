// Stand-in for UnityEngine.Events.UnityEvent and UnityAction: listeners added in code (Instantiate re-aims those inside the copy).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 p_arg0);

    [Serializable]
    public class UnityEvent {
        /// <summary>
        /// Listeners added in code are serialized here, so copies keep them; Unity does not
        /// serialize runtime listeners.
        /// </summary>
        [SerializeField] List<UnityAction> _calls = new List<UnityAction>();

        public void AddListener(UnityAction p_call) => _calls.Add(p_call);

        public void Invoke() {
            foreach(UnityAction call in _calls.ToArray()) {
                call();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> {
        [SerializeField] List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> p_call) => _calls.Add(p_call);

        public void Invoke(T0 p_arg0) {
            foreach(UnityAction<T0> call in _calls.ToArray()) {
                call(p_arg0);
            }
        }
    }
}
