/*
 * Audio object that stays across scene loads. It plays one-shot effects and swaps between two
 * music clips behind an animated fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{

    public AudioClip[] audio;


    private AudioClip music;
    public AudioClip musicToChange;
    private AudioSource Track;
    private AudioSource player;
    private Animator anim;
    public static SoundManager instance = null;
    bool transition = false;

    public void PlaySound(int i)
    {
        player.PlayOneShot(audio[i]);
    }

    public void ChangeMusic()
    {
        // The flag drops any call made while a change is under way, so several requests within
        // about 2.5 seconds swap the music only once.
        if (transition) return;
        transition = true;
        StartCoroutine (MusicChange());
    }

    IEnumerator MusicChange()
    {
        anim.SetTrigger("Fade Out");
        yield return new WaitForSeconds(2);
        // The current clip becomes the next musicToChange, so repeated changes switch back and
        // forth between the same two clips.
        Track.clip = musicToChange;
        musicToChange = music;
        music = Track.clip;
        Track.Play();
        anim.SetTrigger("Fade In");
        yield return new WaitForSeconds(0.5f);
        transition = false;
    }
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        Track = GetComponent<AudioSource>();
        music = Track.clip;
        anim = GetComponent<Animator>();
        player = GetComponent<AudioSource>();
        instance = this;
    }

    void Update()
    {


    }

}
