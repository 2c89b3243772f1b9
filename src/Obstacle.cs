using UnityEngine;

/// <summary>
/// Base class for obstacles; subclasses that call Trigger break when the BackWave collider touches
/// them.
/// </summary>
public abstract class Obstacle : MonoBehaviour {
    
    protected void Trigger(Collider col) {
        if (col.name == "BackWave")
        {
            Break();
        }
    }

    public abstract void Break();

}
