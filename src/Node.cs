/*
 * Marks a point in the scene and links to the previous and next nodes, forming a chain. It draws a
 * unit wire sphere in the editor.
 */
using UnityEngine;

public class Node : MonoBehaviour {

    public Node PrevNode { get { return prevNode; } }
    public Node NextNode { get { return nextNode; } }

    private Node prevNode, nextNode;

    private static int naming = 0;

    public void SetNode(Node prev, Node next) {
        // Appends a shared counter so each linked node gets a distinct name.
        name += naming;
        naming++;
        prevNode = prev;
        nextNode = next;
    }

    public void OnDrawGizmos() {
        Gizmos.color = Color.white;
        Gizmos.DrawWireSphere(transform.position, 1f);
    }

}
