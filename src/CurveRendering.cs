/*
 * Draws the node chain as a LineRenderer, using the same Catmull-Rom control-point rule as
 * CurveController.ControlPoints. Init must run first; CurveController.Start calls it. Init creates
 * the renderer and sizes it to 1 + (nodes−1)·accuracy points. Update then samples every segment
 * again each frame, so moved or recycled nodes show up. The list is held by reference, but the
 * point count is fixed at Init, so the node count has to stay constant.
 */
using System.Collections.Generic;
using UnityEngine;

public class CurveRendering : MonoBehaviour
{
    [SerializeField]
    private Material m_material;

    private List<Node> nodes;

    LineRenderer lineRenderer;

    int length;
    int nodeLength;

    [SerializeField]
    private float width = 2;

    [SerializeField]
    private int accuracy = 1;

    public void Init(List<Node> nodeArray)
    {
        nodes = nodeArray;
        nodeLength = nodes.Count;

        lineRenderer = gameObject.AddComponent<LineRenderer>();
        lineRenderer.material = m_material;
        lineRenderer.startWidth = width;
        lineRenderer.endWidth = width;

        // For example, 3 nodes at accuracy 4 give 9 points: four per segment plus the final node.
        length = 1 + (nodes.Count - 1) * accuracy;
        lineRenderer.positionCount = length;
    }

    void Update ()
    {
        int _lengthCurrent = 0;
        float _accuracy = 1.0f / accuracy;

        for (int i = 0; i < nodeLength - 1; i++)
        {
            Node _node1 = nodes[i].PrevNode;
            Vector3 _position1 = _node1 == null ? nodes[i].transform.position : _node1.transform.position;

            Vector3 _position2 = nodes[i].transform.position;
            Vector3 _position3 = nodes[i+1].transform.position;

            Node _node4 = nodes[i+1].NextNode;
            Vector3 _position4 = _node4 == null ? nodes[i + 1].transform.position : _node4.transform.position;

            // t takes the values 0, 1/accuracy and so on, staying below 1, so each segment writes
            // accuracy points and never its end point.
            for (float t = 0; t < 1; t += _accuracy)
            {
                Vector3 _position = Curve.CatmullRom(_position1, _position2, _position3, _position4, t);

                lineRenderer.SetPosition(_lengthCurrent, _position);

                _lengthCurrent++;
            }
        }
        lineRenderer.sortingOrder = -1; // Fix map rendering
        // The last slot is filled with the final node, since no segment writes t = 1.
        lineRenderer.SetPosition(lineRenderer.positionCount - 1, nodes[nodes.Count - 1].transform.position);
    }
}
