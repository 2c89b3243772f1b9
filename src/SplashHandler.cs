/*
 * Stays across scene loads and drives a fade animator. It triggers Fade Out at once, then Fade In
 * after 3 seconds; 5 seconds later it loads Main and triggers Fade Out again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashHandler : MonoBehaviour {

    public Animator fader;

	// Use this for initialization
	void Start () {
        DontDestroyOnLoad(gameObject);
        fader.SetTrigger("Fade Out");
        Invoke("Play", 3);
    }

    public void FadeOut()
    {
 
        fader.SetTrigger("Fade Out");
        

    }

    public void FadeIn()
    {
        fader.SetTrigger("Fade In");
        
     
    }

    public void CrossFade()
    {
        StartCoroutine(CrossF());
    }

    void Play()
    {
        StartCoroutine(Starting());
    }

    IEnumerator Starting()
    {
        FadeIn();
        yield return new WaitForSeconds(5);
        
        SceneManager.LoadScene("Main");
        FadeOut();
    }

    /// <summary>
    /// CrossFade triggers Fade In, then Fade Out 1.5 seconds later, and loads no scene.
    /// </summary>
    IEnumerator CrossF()
    {
        FadeIn();
        yield return new WaitForSeconds(1.5f);
        FadeOut();
    }
	// Update is called once per frame
	void Update () {
		
	}
}
