/*
 * Reads four configurable key names each frame into cached states, which GetButton returns by
 * index 0 to 3.
 */
using UnityEngine;

public class KeyboardInputHandler : InputHandler
{
    public string[] keys = new string[4];
    bool[] keyStates = new bool[4];

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < 4; i++)
        {
            keyStates[i] = Input.GetKey(keys[i]);
        }
    }

    public override bool GetButton(int key)
    {
        return keyStates[key];
    }
}
