// Stand-in for UnityEngine.Collider2D and CircleCollider2D: trigger contacts between circles (see Engine.Frame).
namespace UnityEngine {
    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D {
        public float radius = 0.5f;

        // World radius: scaled by the larger of the lossy x/y scales.
        internal float WorldRadius {
            get {
                Vector3 scale = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y));
            }
        }
    }
}
