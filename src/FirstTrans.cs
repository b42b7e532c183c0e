/*
 * Starts the transition manager's first transition once; any later Call returns without doing
 * anything.
 */
using UnityEngine;

public class FirstTrans : MonoBehaviour
{
    bool clicked = false;
    public void Call()
    {
        if(clicked)
        {
            return;
        }
        clicked = true;

        StartCoroutine(TransitionManagement.instance.FirstTransition());
    }
}
