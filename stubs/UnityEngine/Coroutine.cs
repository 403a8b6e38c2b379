// Stand-in for UnityEngine.Coroutine, YieldInstruction and WaitForEndOfFrame.
using System.Collections;

namespace UnityEngine {
    public class YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction {
        internal MonoBehaviour _owner;
        internal IEnumerator _routine;
        internal object _wait;
        internal int _frame;
        internal bool _done;
        // The coroutine that yielded this one; it resumes when this one ends.
        internal Coroutine _waiter;
    }
}
