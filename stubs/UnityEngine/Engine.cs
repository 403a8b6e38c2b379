// Stand-in for Unity's player loop: scenes, frames, messages by reflection, coroutines, invokes, triggers, input from the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine {
    /// <summary>
    /// Unity has no such class. The host drives frames, input, scene loads and resets through its
    /// public members.
    /// </summary>
    public static class Engine {
        public const float FrameStep = 1f / 60f;
        public static bool QuitRequested;

        internal static List<GameObject> _objects = new List<GameObject>();
        internal static List<Behaviour> _behaviours = new List<Behaviour>();
        internal static List<Coroutine> _coroutines = new List<Coroutine>();
        internal static List<(MonoBehaviour owner, string method, double time)> _invokes = new List<(MonoBehaviour owner, string method, double time)>();
        internal static List<Object> _destroys = new List<Object>();
        internal static string _pendingScene;
        // Objects that became shown this frame: their texts print at its end.
        static List<GameObject> _newlyShown = new List<GameObject>();
        // While above zero (scene building, cloning), Awake/OnEnable wait.
        internal static int _hold;
        static Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        static List<Action> _input = new List<Action>();
        static HashSet<(int, int)> _contacts = new HashSet<(int, int)>();
        static Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static void RegisterScene(string p_name, Action p_builder) => _scenes[p_name] = p_builder;

        // Destroys all that DontDestroyOnLoad does not keep, runs the builder, then Awake/OnEnable in creation order.
        public static void LoadScene(string p_name) {
            if(!_scenes.TryGetValue(p_name, out Action builder)) {
                Console.Error.WriteLine("Scene '" + p_name + "' couldn't be loaded: not registered.");
                return;
            }
            foreach(GameObject go in _objects.ToArray()) {
                if(go._transform._parent == null && !go._keep && !go._prefab) {
                    DestroyNow(go);
                }
            }
            _hold++;
            try {
                builder();
            } finally {
                _hold--;
            }
            foreach(GameObject go in _objects.ToArray()) {
                Refresh(go);
            }
        }

        public static void Run(float p_seconds) {
            for(int i = (int)Math.Round(p_seconds / FrameStep); i > 0; i--) {
                Frame();
            }
        }

        public static void Frame() {
            Time.Step();
            Input.Step();
            Action[] input = _input.ToArray();
            _input.Clear();
            foreach(Action action in input) {
                action();
            }
            for(int i = 0; i < _behaviours.Count; i++) {
                if(_behaviours[i] is MonoBehaviour m && m._live && !m._started) {
                    m._started = true;
                    Send(m, "Start");
                }
            }
            // Only Start, Update and LateUpdate go out each frame. FixedUpdate, which Unity calls
            // on its fixed physics steps, is never sent here.
            Behaviour[] all = _behaviours.ToArray();
            foreach(Behaviour b in all) {
                if(b._live && b._started) {
                    Send(b, "Update");
                }
            }
            // Engine components tick here, before coroutines resume. Unity's execution order puts
            // the internal animation update after the yield-null coroutines, just before
            // LateUpdate.
            foreach(Behaviour b in all) {
                if(b._live) {
                    b.Tick();
                }
            }
            foreach(Coroutine c in _coroutines.ToArray()) {
                if(!c._done && !(c._wait is YieldInstruction) && Time.frameCount > c._frame) {
                    Step(c);
                }
            }
            foreach(var invoke in _invokes.ToArray()) {
                if(invoke.time <= Time._time && _invokes.Remove(invoke) && invoke.owner != null) {
                    Send(invoke.owner, invoke.method);
                }
            }
            foreach(Behaviour b in all) {
                if(b._live && b._started) {
                    Send(b, "LateUpdate");
                }
            }
            // Overlaps are tested after LateUpdate, so positions set during this frame count at
            // once. Unity reports 2D trigger contacts from its physics step, which runs before
            // Update.
            Triggers();
            foreach(Coroutine c in _coroutines.ToArray()) {
                if(!c._done && c._wait is WaitForEndOfFrame) {
                    Step(c);
                }
            }
            // Destroys made during these destroys go too.
            while(_destroys.Count > 0) {
                Object o = _destroys[0];
                _destroys.RemoveAt(0);
                DestroyNow(o);
            }
            foreach(GameObject go in _newlyShown) {
                if(go._shown && !go._dying) {
                    Shown(go);
                }
            }
            _newlyShown.Clear();
            if(_pendingScene != null) {
                string scene = _pendingScene;
                _pendingScene = null;
                LoadScene(scene);
            }
        }

        // The text screen: a shown text that changes prints "<object name>: <text>" on standard output; a hidden one, or one whose object waits to print at the end of the frame, prints nothing.
        internal static string Show(Component p_owner, string p_old, string p_new) {
            if(p_new != p_old && p_owner.gameObject._shown && !_newlyShown.Contains(p_owner.gameObject)) {
                Console.WriteLine(p_owner.gameObject.name + ": " + p_new);
            }
            return p_new;
        }

        // At the end of the frame it became shown in, an object prints the texts it holds (an empty one prints nothing).
        static void Shown(GameObject p_go) {
            foreach(Component c in p_go._components.ToArray()) {
                string text = c is UI.Text t ? t.text : (c as TextMesh)?.text;
                if(!string.IsNullOrEmpty(text)) {
                    Console.WriteLine(p_go.name + ": " + text);
                }
            }
        }

        public static void PressKey(KeyCode p_key) => Input._pressed.Add(p_key);

        /// <summary>
        /// Down, up and click all reach the given object in the same frame, with no raycast and
        /// with no event system in the PointerEventData. In Unity, up and click come on release,
        /// and click only when the release is over the pressed object.
        /// </summary>
        public static void PointerDown(GameObject p_target) {
            _input.Add(() => {
                var e = new PointerEventData(null);
                Handle<IPointerDownHandler>(p_target, h => h.OnPointerDown(e));
                Handle<IPointerUpHandler>(p_target, h => h.OnPointerUp(e));
                Handle<IPointerClickHandler>(p_target, h => h.OnPointerClick(e));
            });
        }

        /// <summary>
        /// Begin, a single drag carrying the whole delta, and end all arrive in one frame, with no
        /// press before them and no drag threshold. Unity spreads drag events over the frames in
        /// which the pointer moves.
        /// </summary>
        public static void Drag(GameObject p_target, Vector2 p_delta) {
            _input.Add(() => {
                var e = new PointerEventData(null) { delta = p_delta };
                Handle<IBeginDragHandler>(p_target, h => h.OnBeginDrag(e));
                Handle<IDragHandler>(p_target, h => h.OnDrag(e));
                Handle<IEndDragHandler>(p_target, h => h.OnEndDrag(e));
            });
        }

        // As Unity's event system: the first object from the target up its parents with an enabled handler gets the event.
        static void Handle<T>(GameObject p_target, Action<T> p_call) where T : class {
            for(Transform t = p_target == null || !p_target.activeInHierarchy ? null : p_target.transform; t != null; t = t._parent) {
                bool found = false;
                foreach(Component c in t.gameObject._components.ToArray()) {
                    if(c is T handler && (!(c is Behaviour b) || b.isActiveAndEnabled)) {
                        found = true;
                        Catch(c, typeof(T).Name, () => p_call(handler));
                    }
                }
                if(found) {
                    return;
                }
            }
        }

        public static void ApplicationPause(bool p_paused) {
            foreach(Behaviour b in _behaviours.ToArray()) {
                if(b._live) {
                    Send(b, "OnApplicationPause", p_paused);
                }
            }
        }

        public static void SetSeed(int p_seed) => Random.InitState(p_seed);

        // Destroys every object now (kept and prefab ones too) and clears all engine state.
        public static void Reset() {
            _hold = 0;
            foreach(GameObject go in _objects.ToArray()) {
                if(go._transform._parent == null) {
                    DestroyNow(go);
                }
            }
            _objects.Clear();
            _behaviours.Clear();
            _coroutines.Clear();
            _invokes.Clear();
            _destroys.Clear();
            _newlyShown.Clear();
            _input.Clear();
            _contacts.Clear();
            _pendingScene = null;
            QuitRequested = false;
            Input.Reset();
            Time.Reset();
        }

        public static GameObject Prefab(GameObject p_object) {
            p_object._prefab = true;
            RefreshTree(p_object._transform);
            return p_object;
        }

        // Brings the object in line with its state: its behaviours get Awake once when first active, then OnEnable/OnDisable; one that became shown prints its texts at the end of the frame.
        internal static void Refresh(GameObject p_go) {
            if(_hold > 0) {
                return;
            }
            foreach(Component c in p_go._components.ToArray()) {
                if(!(c is Behaviour b) || b._destroyed) {
                    continue;
                }
                if(!b._awoken && p_go.activeInHierarchy) {
                    b._awoken = true;
                    Send(b, "Awake");
                }
                bool active = p_go.activeInHierarchy, live = active && b._enabled && !b._destroyed;
                if(live == b._live) {
                    continue;
                }
                b._live = live;
                if(!active && b is MonoBehaviour m) {
                    m.StopAllCoroutines();
                }
                Send(b, live ? "OnEnable" : "OnDisable");
            }
            if(p_go._shown != p_go.activeInHierarchy) {
                p_go._shown = !p_go._shown;
                if(p_go._shown && !_newlyShown.Contains(p_go)) {
                    _newlyShown.Add(p_go);
                }
            }
        }

        internal static void RefreshTree(Transform p_t) {
            Refresh(p_t.gameObject);
            foreach(Transform child in p_t._children.ToArray()) {
                RefreshTree(child);
            }
        }

        internal static void DestroyNow(Object p_o) {
            if(p_o == null) {
                return;
            }
            if(p_o is GameObject go) {
                if(go._dying) {
                    return;
                }
                go._dying = true;
                RefreshTree(go._transform);
                DestroyTree(go._transform);
                go._transform._parent?._children.Remove(go._transform);
                go._transform._parent = null;
            } else if(p_o is Transform) {
                Debug.LogError("Can't destroy Transform component of '" + p_o.name + "'.");
            } else if(p_o is Component c) {
                if(c is Behaviour b) {
                    if(b._live) {
                        b._live = false;
                        Send(b, "OnDisable");
                    }
                    Gone(b);
                }
                c._destroyed = true;
                c._gameObject._components.Remove(c);
            } else {
                p_o._destroyed = true;
            }
        }

        // After OnDisable went out to the whole hierarchy: OnDestroy, then the objects are gone.
        static void DestroyTree(Transform p_t) {
            GameObject go = p_t.gameObject;
            go._dying = true;
            foreach(Component c in go._components.ToArray()) {
                if(c is Behaviour b) {
                    Gone(b);
                }
            }
            foreach(Transform child in p_t._children.ToArray()) {
                DestroyTree(child);
            }
            foreach(Component c in go._components) {
                c._destroyed = true;
            }
            go._destroyed = true;
            _objects.Remove(go);
        }

        static void Gone(Behaviour p_b) {
            _behaviours.Remove(p_b);
            if(p_b is MonoBehaviour m) {
                m.StopAllCoroutines();
                _invokes.RemoveAll(i => i.owner == (object)m);
            }
            if(p_b._awoken) {
                Send(p_b, "OnDestroy");
            }
        }

        // Runs the coroutine to its next yield.
        internal static void Step(Coroutine p_c) {
            bool more = false;
            Catch(p_c._owner, "coroutine", () => more = p_c._routine.MoveNext());
            if(p_c._done) {
                return;
            }
            if(!more) {
                Finish(p_c, true);
                return;
            }
            object current = p_c._routine.Current;
            p_c._frame = Time.frameCount;
            if(current is IEnumerator e) {
                current = p_c._owner.StartCoroutine(e);
            }
            p_c._wait = current;
            if(current is Coroutine child) {
                if(child._done) {
                    p_c._wait = null;
                } else {
                    child._waiter = p_c;
                }
            }
        }

        internal static void Finish(Coroutine p_c, bool p_resume) {
            p_c._done = true;
            _coroutines.Remove(p_c);
            if(p_resume && p_c._waiter != null && !p_c._waiter._done) {
                Step(p_c._waiter);
            }
        }

        // Circles of active, enabled colliders that overlap this frame and did not the frame before.
        static void Triggers() {
            // Only CircleCollider2D pairs are tested, in x and y only, with no Rigidbody2D needed,
            // and only OnTriggerEnter2D is sent. Unity needs a Rigidbody2D on one side and also
            // sends OnTriggerStay2D and OnTriggerExit2D.
            var circles = new List<(CircleCollider2D, Vector3, float)>();
            foreach(Behaviour b in _behaviours) {
                if(b._live && b is CircleCollider2D c) {
                    circles.Add((c, c.transform.position, c.WorldRadius));
                }
            }
            var now = new HashSet<(int, int)>();
            var enter = new List<(CircleCollider2D, CircleCollider2D)>();
            for(int i = 0; i < circles.Count; i++) {
                for(int j = i + 1; j < circles.Count; j++) {
                    var (a, posA, radiusA) = circles[i];
                    var (b, posB, radiusB) = circles[j];
                    float dx = posA.x - posB.x, dy = posA.y - posB.y, reach = radiusA + radiusB;
                    if(a._gameObject == b._gameObject || dx * dx + dy * dy > reach * reach) {
                        continue;
                    }
                    var key = a._id < b._id ? (a._id, b._id) : (b._id, a._id);
                    now.Add(key);
                    if(!_contacts.Contains(key)) {
                        enter.Add((a, b));
                    }
                }
            }
            _contacts = now;
            foreach(var (a, b) in enter) {
                Trigger(a, b);
                Trigger(b, a);
            }
        }

        static void Trigger(Collider2D p_self, Collider2D p_other) {
            foreach(Component c in p_self._gameObject._components.ToArray()) {
                if(c is MonoBehaviour m && m._awoken && !m._destroyed) {
                    Send(m, "OnTriggerEnter2D", p_other);
                }
            }
        }

        // Sends a message to a MonoBehaviour if its class (or a base) declares it, private included; exceptions are logged.
        internal static void Send(Behaviour p_b, string p_name, object p_arg = null) {
            if(!(p_b is MonoBehaviour)) {
                return;
            }
            int count = p_arg == null ? 0 : 1;
            var key = (p_b.GetType(), p_name, count);
            if(!_methods.TryGetValue(key, out MethodInfo method)) {
                for(Type t = p_b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType) {
                    foreach(MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        if(mi.Name == p_name && mi.GetParameters().Length == count) {
                            method = mi;
                            break;
                        }
                    }
                }
                _methods[key] = method;
            }
            if(method != null) {
                Catch(p_b, p_name, () => method.Invoke(p_b, count == 0 ? null : new[] { p_arg }));
            }
        }

        // As Unity does, an exception in a script is logged and the frame goes on.
        static void Catch(Object p_o, string p_what, Action p_call) {
            try {
                p_call();
            } catch(Exception e) {
                if(e is TargetInvocationException && e.InnerException != null) {
                    e = e.InnerException;
                }
                Console.Error.WriteLine("Exception in " + p_o?.GetType().Name + "." + p_what + ": " + e);
            }
        }
    }
}
