/*
 * Pushes Player-tagged bodies backward with a world-space force of slowLevel on every physics step
 * they stay inside.
 */
using UnityEngine;

public class SlowDownObs : Obstacle
{
    
    public int slowLevel = 20;

	void OnTriggerStay(Collider col)
    {
        if (col.tag == "Player")
        {
            col.GetComponent<Rigidbody>().AddForce(Vector3.forward * -slowLevel);
        }

    }

    public override void Break()
    {

    }
}
