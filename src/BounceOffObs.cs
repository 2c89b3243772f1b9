/*
 * Gives a Player-tagged collider a one-off backward impulse of size power along its own facing as
 * it enters.
 */
using UnityEngine;

public class BounceOffObs : Obstacle
{
    public int power = 15;

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            col.GetComponent<Rigidbody>().AddRelativeForce(-Vector3.forward * power, ForceMode.Impulse);
        }

    }

    public override void Break()
    {

    }
}
