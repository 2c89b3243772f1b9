/*
 * Explodes and removes itself when the BackWave touches it. It also gives a Player-tagged collider
 * a backward world-space impulse as it enters.
 */
using UnityEngine;

public class KnockBackHouse : Obstacle
{
    public GameObject explosion;
    public int power = 15;

    void OnTriggerEnter(Collider col)
    {
        Trigger(col);
        if (col.tag == "Player")
        {
            col.GetComponent<Rigidbody>().AddForce(-Vector3.forward * power, ForceMode.Impulse);
        }
    }

    public override void Break()
    {
        Instantiate(explosion, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
