/*
 * Scene object that wraps a path Node at its own position and links that Node to its neighbours'
 * Nodes when they are assigned.
 */
using UnityEngine;

public class GameSpaceNode : MonoBehaviour
{
    public GameSpaceNode NextGameNode;
    public GameSpaceNode PrevGameNode;
    public Node MyNode;

    private void Awake()
    {
        MyNode = new Node(transform.position);

        if (NextGameNode != null)
        {
            MyNode.NextNode = NextGameNode.MyNode;
        }

        if (PrevGameNode != null)
        {
            MyNode.PreviousNode = PrevGameNode.MyNode;
        }
    }
}
