/*
 * Sets up player input objects one at a time from a prefab. Each one is spawned, given a key set
 * or a joystick number, and bound to a named surfer before NewPlayer spawns the next.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputCustomizer : MonoBehaviour {

    public GameObject player;
    public GameObject actualPlayer;
    public Text txt;
    public int actualSurfer = 0;
    int playerCount = 1;
    int joystickCount = 0;
	
	void Start () {
        actualPlayer = Instantiate(player);
	}
	
	void Update () {
		
	}

    /// <summary>
    /// Joysticks are numbered 1, 2 and so on in the order this is called, and that number picks the
    /// HorizontalJ and VerticalJ axes read.
    /// </summary>
    public void SetJoystick()
    {
        joystickCount++;
        Destroy(actualPlayer.GetComponent<KeyboardInputHandler>());
        JoystickInputHandler joyHandler = actualPlayer.AddComponent<JoystickInputHandler>();
        joyHandler.joystickNumber = joystickCount;
    }

    public void SetKeys(int keySet)
    {
        string[] keys = new string[4];
        // Each set lists left, right, jump and brake, which is the order Surfer reads buttons 0 to
        // 3; any other keySet value copies four nulls.
        if (keySet == 0)
        {
            keys = new string[] { "a", "d", "w", "s" };
        }

        if (keySet == 1)
        {
            keys = new string[] { "left", "right", "up", "down" };
        }
        if (keySet == 2)
        {
            keys = new string[] { "j", "l", "i", "k" };
        }
        if (keySet == 3)
        {
            keys = new string[] { "[4]", "[6]", "[8]", "[5]" };
        }
        var phandler = actualPlayer.GetComponent<KeyboardInputHandler>();
        for (int i = 0; i < 4; i++)
        {
            phandler.keys[i] = keys[i];
        }
    }

    public void SetSurfer(string name)
    {
        GameObject.Find(name).GetComponent<Surfer>().handler = actualPlayer.GetComponent<InputHandler>();
    }

    public void NewPlayer()
    {
        playerCount++;
        txt.text = "Player " + playerCount;
        actualPlayer = Instantiate(player);
    }
}
