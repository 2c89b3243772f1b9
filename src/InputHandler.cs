using UnityEngine;

/// <summary>
/// Lets a surfer poll buttons 0 to 3 without knowing which device supplies them.
/// </summary>
public abstract class InputHandler : MonoBehaviour {

    public abstract bool GetButton(int key);

}
