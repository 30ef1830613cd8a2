/*
 * Forwards each Action call to whatever is subscribed to onAction, if anything.
 */
using UnityEngine;

public class Listener : MonoBehaviour
{
    public delegate void OnAction();

    public OnAction onAction;

    public void Action()
    {
        if (null != onAction)
            onAction();
    }
}
