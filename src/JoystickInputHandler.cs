/*
 * Turns one joystick's two axes into four digital buttons each frame, so surfers read it the same
 * way as a keyboard.
 */
using UnityEngine;

public class JoystickInputHandler : InputHandler
{

    public int joystickNumber = 1;

    bool[] keyStates = new bool[4];

    // Update is called once per frame
    void Update()
    {
        // States are cleared first, so a button is only on in a frame where its axis is past 0.85.
        // A horizontal value of -0.9 sets only button 0.
        for (int i = 0; i < 4; i++)
        {
            keyStates[i] = false;
        }
        if (Input.GetAxis("HorizontalJ" + joystickNumber) < -0.85)
        {
            keyStates[0] = true;
        }
        else if (Input.GetAxis("HorizontalJ" + joystickNumber) > 0.85)
        {
            keyStates[1] = true;
        }
        if (Input.GetAxis("VerticalJ" + joystickNumber) < -0.85)
        {
            keyStates[2] = true;
        }
        else if (Input.GetAxis("VerticalJ" + joystickNumber) > 0.85)
        {
            keyStates[3] = true;
        }
    }

    public override bool GetButton(int key)
    {
        return keyStates[key];
    }
}
