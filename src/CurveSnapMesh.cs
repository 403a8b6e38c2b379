/*
 * Builds a strip mesh that follows the track beside a follower. It has m_length pairs of vertices,
 * the inner one at 0.9 and the outer one at 1.4 from the centre line, sampled a quarter percent
 * apart and centred on the follower. Start allocates the vertices, UVs running 0..1 along the
 * strip, and two triangles per adjacent pair. After that only vertex positions are rewritten, each
 * frame and on CurveSwapEndEvent. m_length needs to be at least 2, because the UV divides by
 * m_length−1.
 */
using System.Collections.Generic;
using UnityEngine;

public class CurveSnapMesh : MonoBehaviour
{
    public int m_length;

    public CurveController m_controller;
    public CurveFollower m_curveFollower;

    public MeshFilter m_meshFilter;
    private Mesh _mesh;

    private List<Vector3> _vertices;
    private List<Vector2> _uvs;
    private List<int> _triangles = new List<int>();

	// Use this for initialization
	void Start ()
    {
        NotificationSystem.Subscribe(this);

        _vertices = new List<Vector3>(m_length * 2);
        _uvs = new List<Vector2>(m_length * 2);

        _mesh = m_meshFilter.mesh;
        _mesh.Clear();

        for (int i = 0; i < m_length; i++)
        {
            _vertices.Add(Vector3.zero);
            _vertices.Add(Vector3.zero);

            _uvs.Add(new Vector2((float)i / (m_length-1), 0));
            _uvs.Add(new Vector2((float)i / (m_length-1), 1));

            // Each new pair closes a quad with the previous pair. The first quad is (0,1,2) and
            // (1,3,2).
            if(_vertices.Count >= 4)
            {
                int _index = _vertices.Count - 4;

                _triangles.Add(_index + 0);
                _triangles.Add(_index + 1);
                _triangles.Add(_index + 2);

                _triangles.Add(_index + 1);
                _triangles.Add(_index + 3);
                _triangles.Add(_index + 2);
            }
        }

        _mesh.vertices = _vertices.ToArray();
        _mesh.uv = _uvs.ToArray();
        _mesh.triangles = _triangles.ToArray();
    }

    public void HandleEvent(CurveSwapEndEvent p_event)
    {
        UpdatePos();
    }

    // Update is called once per frame
    void Update ()
    {
        UpdatePos();
		
	}

    Vector3 RotatePointAroundPivot(Vector3 point, Vector3 pivot, Vector3 angle)
    {
        // Rotates the offset from the pivot and adds the pivot back, so the point turns around the
        // pivot rather than the origin.
        Vector3 dir = point - pivot; // get point direction relative to pivot
        dir = Quaternion.Euler(angle) * dir; // rotate it
        point = dir + pivot; // calculate rotated point
        return point; // return it
    }

    private void UpdatePos()
    {
        Vector3 _pos;
        float _angle = m_controller.Pos(m_curveFollower.m_percent, out _pos, m_curveFollower.m_type);

        for (int i = 0; i < m_length; i++)
        {
            Vector3 _posA;
            // m_length/2 is integer division. With m_length 9, i from 0 to 8 samples from −1 to +1
            // percent around the follower.
            m_controller.Pos(m_curveFollower.m_percent + ((i - (m_length / 2)) / 4.0f), out _posA, m_curveFollower.m_type, 0.9f);
            // Each point is turned about this object's position by the negated side angle from
            // Pos, then made relative to that position so that it fits the local mesh.
            _vertices[i * 2] = RotatePointAroundPivot(_posA, transform.position, new Vector3(0, 0, -_angle)) - transform.position;

            Vector3 _posB;
            m_controller.Pos(m_curveFollower.m_percent + ((i - (m_length / 2)) / 4.0f), out _posB, m_curveFollower.m_type, 1.4f);
            _vertices[i * 2 + 1] = RotatePointAroundPivot(_posB, transform.position, new Vector3(0, 0, -_angle)) - transform.position;
        }

        // Scale is reset every frame, so switching back from Right clears the z mirror.
        transform.localScale = Vector3.one;

        if(m_curveFollower.m_type == CurvePosType.Right)
        {
            transform.localScale = new Vector3(1, 1, -1);
        }

        _mesh.vertices = _vertices.ToArray();
    }
}
