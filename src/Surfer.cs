/*
 * Surfer that waits at its start until it touches the wave top, then rides until eliminated. Each
 * physics step it pushes forward and reads buttons 0 to 3 of its handler to steer, jump and brake.
 * When eliminated it reports to GameManager and is parked back at its start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class Surfer : MonoBehaviour {

    public bool inPlay = false;
    public GameObject particle;
    public GameObject crown;
    public InputHandler handler;

    private float turnCoef = 1;
    private float baseSpeed = 15;
    private Collider localCol;
    private Rigidbody rgd;
    private Vector3 steeringVector;
    private Vector3 startPos;
    private bool canJump = true;
    private float jumpSize = 1;
    private int drag = 1;
    private int brakePower = 4;



    public void Eliminate()
    {
        // This guard means repeated calls, such as LethalObs sending one every physics step, spawn
        // only one particle and start only one Death.
        if (!inPlay) return;
        inPlay = false;
        Instantiate(particle, transform.position, Quaternion.identity);
        
        StartCoroutine(Death());
    }

    IEnumerator Death()
    {
        yield return new WaitForSeconds(1.5f);
        GameManager.instance.PlayerEliminated();
        rgd.velocity = Vector3.zero;
        transform.rotation = Quaternion.identity;
        // Without gravity, with a trigger collider and a kinematic body, the surfer waits at
        // startPos until the next WaveTop contact launches it again.
        rgd.useGravity = false;
        localCol.isTrigger = true;
        rgd.isKinematic = true;
        transform.position = startPos;
    }

    // Use this for initialization
    void Start()
    {
        jumpSize = 2;
        startPos = transform.position;
        localCol = GetComponent<Collider>();
        rgd = GetComponent<Rigidbody>();
        steeringVector = new Vector3(0, turnCoef, 0);
    }

    void FixedUpdate()
    {
        if (inPlay)
        {
            rgd.AddRelativeForce(Vector3.forward * baseSpeed);
            if (handler.GetButton(0))
                Steer(-1);
            else if (handler.GetButton(1))
                Steer(1);
            if (handler.GetButton(2))
                Jump();
            rgd.drag = handler.GetButton(3) ? brakePower : drag;
        }
    }

    void Update()
    {
        if (inPlay)
        {

            // Win returns true at most once per round, because it clears GameManager's inPlay.
            // Only the first surfer that passes this check gets the crown.
            if (GameManager.instance.playersAlive <= 1)
            {

                if (GameManager.instance.Win())
                {
                    crown.SetActive(true);
                    StartCoroutine(disableCrown());
                }

            }
        }
    }

    IEnumerator disableCrown()
    {
        yield return new WaitForSeconds(2.5f);
        crown.SetActive(false);
    }

    void Steer(int dir)
    {
        transform.Rotate(steeringVector * dir);
    }

    void Play()
    {
        localCol.isTrigger = false;
        GameManager.instance.Prepare();
    }

    void Jump()
    {
        if (!canJump) return;
        rgd.AddForce(Vector3.up * 5 * jumpSize, ForceMode.Impulse);
        canJump = false;
        // jumpSize also sets the cooldown: with jumpSize 2 the impulse is 10, and the next jump is
        // allowed 2 seconds later.
        Invoke("TriggerJumpCooldown", jumpSize);
    }

    void TriggerJumpCooldown()
    {
        canJump = true;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.name == "WaveTop" && !inPlay)
        {
            // Destroy takes effect later, so the rest of this block still runs for an unbound
            // surfer in this frame.
            if(handler == null) Destroy(gameObject);
            rgd.isKinematic = false;
            rgd.AddForce(Vector3.up * 7.5f, ForceMode.Impulse);
            rgd.useGravity = true;
            inPlay = true;
            Invoke("Play", 1);
        }
    }
}
