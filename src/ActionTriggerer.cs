/*
 * A stop on the bus route. LevelController marks the current stop as the target, and CarMovement
 * takes its action when the bus is inside the trigger. PlayAction sends the passengers waiting at
 * the stop walking to target (the bus's front door), where they board.
 */
using UnityEngine;

public class ActionTriggerer : MonoBehaviour
{
    public bool isTarget;
    public CarMovement.Actions action = CarMovement.Actions.Use;
    public GameObject target;
    public WaitingChar[] waitingChars;

    public void PlayAction()
    {
        foreach (WaitingChar wc in waitingChars)
        {
            wc.returning = false;
            wc.target = target;
            wc.StarWalking();
        }
    }
}
