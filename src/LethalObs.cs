/*
 * Eliminates a Player-tagged surfer for as long as it stays inside; Eliminate ignores the repeated
 * calls.
 */
using UnityEngine;

public class LethalObs : Obstacle
{
    void OnTriggerStay(Collider col)
    {
        if (col.tag == "Player")
        {
            col.GetComponent<Surfer>().Eliminate();
        }

    }

    public override void Break()
    {

    }
}
