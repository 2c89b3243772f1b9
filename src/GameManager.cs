/*
 * Tracks how many surfers are alive and whether a round is running, and ends the round by changing
 * the music, resetting the wave and showing the main UI. Surfers call Prepare when they join,
 * PlayerEliminated when they die, and Win when at most one remains. Play runs one second after a
 * Prepare, returns early once a round is running, and records whether the round started with
 * exactly one player.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

    public static GameManager instance;
    public Surfer[] players = new Surfer[8];
    public GameObject MainUI;
    public int playersAlive = 0;

    bool inPlay = false;
    bool single = false;

	
	// Use this for initialization
	void Start () {
        instance = this;
    }

    public void RestartScene()
    {
        SceneManager.LoadScene("Main");
    }

	// Update is called once per frame
	void Update () {
        
            // Ends a round in which every surfer died without a Win, such as a single-player
            // round, where Win returns false.
            if (inPlay && playersAlive == 0) {
                Restart ();
                inPlay = false;
            }
	    
    }

    public void PlayerEliminated()
    {
        playersAlive--;
        Debug.Log("Eliminated, " + playersAlive);
    }

    public bool Win()
    {
        Debug.Log("TRYING");
        if (inPlay && !single) {
            Invoke("Restart", 1);
            inPlay = false;
            return true;
        }
        else return false;
        
    }
    void Restart()
    {
        SoundManager.instance.ChangeMusic();
        Wave.instance.Stop();
        MainUI.SetActive(true);
        
    }

    public void resetPlayers() {
        playersAlive = 0;
    }
    private void Play()
    {
        if (inPlay) return;
        Debug.Log("Game Started with " + playersAlive+ " players");
        inPlay = true;
        single = playersAlive == 1;
    }

    public void Prepare()
    {
        Debug.Log("Player registered");
        playersAlive++;

        SoundManager.instance.ChangeMusic();
        Invoke("Play", 1);
    }

    public void Quit()
    {
        Application.Quit();
    }
}
