/*
 * Moves the wave at 10 units per second and turns it when it hits a mountain. It shows the
 * wave-top object that matches its direction; Stop puts it back at its start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Wave : MonoBehaviour {

    public static Wave instance;
    /// <summary>
    /// Index 0 is shown when the wave moves forward, 1 when it moves right, and 2 when it moves
    /// left.
    /// </summary>
    public GameObject[] tops = new GameObject[3];
    
    private Rigidbody rgd;

    private Vector3 startPos;

	// Use this for initialization
	void Start () {
        instance = this;
        startPos = transform.position;
        rgd = GetComponent<Rigidbody>();
	}

    public void Stop()
    {
        transform.position = startPos;
        // Any side other than 0 or 1, such as 3, picks the forward case. Stop therefore shows the
        // forward top, then zeroes the velocity that Turn just set.
        Turn(3);
        rgd.velocity = Vector3.zero;
    }
	
    public void Play()
    {
        rgd.velocity = Vector3.forward * 10;
    }

	void Turn (int side) {
        if (side == 0) {
            tops[0].SetActive(false);
            tops[1].SetActive(true);
            tops[2].SetActive(false);
            rgd.velocity = Vector3.right*10;
        }
        else if (side == 1)
        {
            tops[0].SetActive(false);
            tops[1].SetActive(false);
            tops[2].SetActive(true);
            rgd.velocity = Vector3.left*10;
        }
        else
        {
            tops[0].SetActive(true);
            tops[1].SetActive(false);
            tops[2].SetActive(false);
            rgd.velocity = Vector3.forward*10;
        }   
	}

    public void OnCollisionEnter(Collision col)
    {
        Collider other = col.collider;
        if (other.tag == "Mountain")
        {
            if (other.name == "RightMountain") Turn(0);
            else if (other.name == "LeftMountain") Turn(1);
            else Turn(3);
            // The mountain is hidden and comes back after five seconds through Reactivate, even if
            // the wave has been stopped in the meantime.
            other.gameObject.SetActive(false);
            StartCoroutine(Reactivate(other.gameObject));
        }
    }

    IEnumerator Reactivate(GameObject mountain)
    {
        yield return new WaitForSeconds(5);
        mountain.SetActive(true);
    }
}
