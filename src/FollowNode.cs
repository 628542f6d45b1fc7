/*
 * Moves this object onto the controller's node for the current GlobalVars.RoundId, repositioning
 * only when RoundId differs from the last target.
 */
using UnityEngine;

public class FollowNode : MonoBehaviour
{
    /// <summary>
    /// Starts at 0, so a RoundId of 0 at launch never moves the object.
    /// </summary>
    int targetNode;

    void Awake()
    {

    }

    void Update()
    {
        if (!EventSelectController.Instance)
        {
            print("cannot find EventSelectController");
            return;
        }

        if (GlobalVars.Instance && targetNode != GlobalVars.Instance.RoundId)
        {
            targetNode = GlobalVars.Instance.RoundId;

            if (EventSelectController.Instance.GetNodeCount() < targetNode)
            {
                Debug.LogError("please create more nodes, you only have " + EventSelectController.Instance.GetNodeCount());
                return;
            }

            transform.position = EventSelectController.Instance.GetNode(targetNode).transform.position;
		}
    }
}
