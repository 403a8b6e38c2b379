/*
 * Builds a track as a chain of Node objects laid out by a wandering random walk, and answers where
 * a percentage along the track lies. Start creates numberSection+1 nodes, links each node to its
 * neighbours, hands the list to CurveRendering and publishes CurveInitEvent. Pos maps 0..100 onto
 * Catmull-Rom segments between consecutive nodes, each one Step wide, optionally pushed to the
 * left or right of the centre line. Recycle drops the first node and appends a new one, then
 * publishes CurveRecycleEvent so that listeners shift their percentages back by one Step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CurveInitEvent
{

}

public class CurveRecycleEvent
{

}

public class CurveController : MonoBehaviour
{
    [SerializeField]
    private int numberSection = 2;

    [SerializeField]
    private float randomAngle = 5;
    [SerializeField]
    private float randomCircleRadius = 5;
    [SerializeField]
    private float randomCircleDistance = 5;

    private float _currentAngle;

    private float _step;
    private Vector2 _randomize;
    private Vector3 _randomizeCircle;
    private Vector3 _displacement;

    private Vector2 _lastPoint;
    private List<Node> _nodeObjects;

    public List<Node> NodeObjects { get { return _nodeObjects; } }

    /// <summary>
    /// Percent width of one segment, computed on first use and then cached. For example,
    /// numberSection 2 gives 50.
    /// </summary>
    public float Step
    {
        get
        {
            if(_step == 0)
            {
                _step = 100.0f / numberSection;
            }
            return _step;
        }
    }

    /// <summary>
    /// Wander steering. The previous step direction, scaled to randomCircleDistance, is added to a
    /// point on a circle of radius randomCircleRadius at _currentAngle, and that angle drifts by up
    /// to ±randomAngle degrees per call. The sum is added to _lastPoint, so each node roughly
    /// continues the previous heading.
    /// </summary>
    private Vector2 RandomPoint()
    {
        _randomizeCircle = _randomize.normalized * randomCircleDistance;

        float _randomAngle = Random.Range(-randomAngle, randomAngle);
        _currentAngle += _randomAngle;

        _displacement = Vector3.up * randomCircleRadius;
        _displacement.x = Mathf.Cos(_currentAngle * Mathf.Deg2Rad) * randomCircleRadius;
        _displacement.y = Mathf.Sin(_currentAngle * Mathf.Deg2Rad) * randomCircleRadius;

        _randomize.x = _randomizeCircle.x + _displacement.x;
        _randomize.y = _randomizeCircle.y + _displacement.y;

        return _lastPoint + _randomize;
    }

    private void Start()
    {
        // Starts heading straight up. With the default 5 and 5, the first step is close to (0, 10)
        // before the random drift.
        _currentAngle = 90;
        _randomize = Vector2.up;

        // NewPoint appends to this list itself, so the list must exist before the loop.
        _nodeObjects = new List<Node>(numberSection + 1);

        for(int i = 0; i < numberSection + 1; i++)
        {
            NewPoint();
        }

        for(int i = 0; i < numberSection + 1; i++)
        {
            Node _node = _nodeObjects[i];
            Node _prevNode = i == 0 ? null : _nodeObjects[i - 1];
            // Both end nodes get a null neighbour on their open side.
            Node _nextNode = i == numberSection ? null : _nodeObjects[i + 1];

            _node.SetNode(_prevNode, _nextNode);
        }

        gameObject.GetComponent<CurveRendering>().Init(_nodeObjects);

        NotificationSystem.Publish(new CurveInitEvent());
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            SceneManager.LoadScene("SceneGame");
        }
    }

    /// <summary>
    /// Needs at least two nodes. The node count stays the same, and the old last node is relinked
    /// so that its NextNode is the new node.
    /// </summary>
    public void Recycle()
    {
        PoolManager.ReleaseObject(_nodeObjects[0].gameObject);

        _nodeObjects.RemoveAt(0);

        Node _lastNode = _nodeObjects[_nodeObjects.Count - 1];

        Node _newNode = NewPoint();

        _newNode.SetNode(_lastNode, null);
        _lastNode.SetNode(_lastNode.PrevNode, _newNode);

        NotificationSystem.Publish(new CurveRecycleEvent());
    }

    /// <summary>
    /// Catmull-Rom needs four points. At an end of the chain the missing neighbour is replaced by
    /// the end node itself. p_index+1 must be a valid index.
    /// </summary>
    public List<Vector3> ControlPoints(int p_index)
    {
        List<Vector3> _points = new List<Vector3>();

        Node _node1 = NodeObjects[p_index].PrevNode;
        Vector3 _position1 = _node1 == null ? NodeObjects[p_index].transform.position : _node1.transform.position;

        Vector3 _position2 = NodeObjects[p_index].transform.position;
        Vector3 _position3 = NodeObjects[p_index + 1].transform.position;

        Node _node4 = NodeObjects[p_index + 1].NextNode;
        Vector3 _position4 = _node4 == null ? NodeObjects[p_index + 1].transform.position : _node4.transform.position;

        _points.Add(_position1);
        _points.Add(_position2);
        _points.Add(_position3);
        _points.Add(_position4);

        return _points;
    }

    public float Pos(float p_percent, out Vector3 p_pos, CurvePosType p_type, float p_offset = 1)
    {
        if (p_type == CurvePosType.Center)
        {
            p_percent = Mathf.Clamp(p_percent, 0, 100);
            // For example, with Step 50 and three nodes, 75 gives zone 1 and coef 0.5. 100 gives
            // 2, which is capped to 1 with coef 1, landing on the last node.
            int _zone = Mathf.Min((int)(p_percent / Step), NodeObjects.Count - 2);

            float _coef = (p_percent / Step) - _zone;

            List<Vector3> _points = ControlPoints(_zone);
            Vector3 _position = Curve.CatmullRom(_points[0], _points[1], _points[2], _points[3], _coef);
            p_pos = _position;

            return 0;
        }

        // Left and Right take a tangent from samples 0.1 percent on either side. Crossing it with
        // forward gives a perpendicular in the xy plane; for a tangent pointing up it is +x. Left
        // subtracts p_offset along that perpendicular and Right adds it.
        Vector3 _tangent = Vector3.zero;
        Pos(p_percent - 0.1f, out _tangent, CurvePosType.Center);

        Vector3 _tangent2 = Vector3.zero;
        Pos(p_percent + 0.1f, out _tangent2, CurvePosType.Center);

        Vector3 _tangentNormalized = Vector3.Cross(_tangent2 - _tangent, Vector3.forward).normalized;

        Vector3 _pos = Vector3.zero;
        Pos(p_percent, out _pos, CurvePosType.Center);

        if (p_type == CurvePosType.Left)
        {
            p_pos = _pos - _tangentNormalized.normalized * p_offset;
        }
        else
        {
            p_pos = _pos + _tangentNormalized.normalized * p_offset;
        }

        // For a +x perpendicular, angle360 gives 90, so the returned z rotation is -90.
        return -angle360(Vector3.up, _tangentNormalized, Vector3.right);
    }

    /// <summary>
    /// Gives a 0..360 angle from `from` to `to`. When `to` lies more than 90 degrees from `right`,
    /// it takes the reflex side instead.
    /// </summary>
    private float angle360(Vector3 from, Vector3 to, Vector3 right)
    {
        float angle = Vector3.Angle(from, to);
        return (Vector3.Angle(right, to) > 90f) ? 360f - angle : angle;
    }

    private Node NewPoint()
    {
        Node _node = new GameObject("Node_").AddComponent<Node>();
        // The node is added to the list before its position is chosen.
        _nodeObjects.Add(_node);

        _lastPoint = RandomPoint();
        _node.transform.parent = this.transform;
        _node.transform.position = new Vector3(_lastPoint.x, _lastPoint.y);

        return _node;
    }
}
