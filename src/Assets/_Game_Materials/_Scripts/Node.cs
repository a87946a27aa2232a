/*
 * Doubly linked path point that holds a world position and an ID.
 */
using UnityEngine;

public class Node
{
    public Node NextNode;
    public Node PreviousNode;

    public int ID;
    public Vector3 nodePosition;

    public Node(Vector3 Position)
    {
        nodePosition = Position;
    }

    public void UpdateID()
    {
        // Recursively numbers the rest of the chain: ID 1 gives the following nodes 2, 3 and so
        // on.
        if(NextNode != null)
        {
            NextNode.ID = ID + 1;
            NextNode.UpdateID();
        }
    }
}
