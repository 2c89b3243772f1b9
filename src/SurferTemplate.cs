/*
 * Concrete surfer with no behaviour of its own; its Eliminate hides the base method and simply
 * forwards to it.
 */
using UnityEngine;

public class SurferTemplate : Surfer
{
    
    public void Eliminate()
    {
        base.Eliminate();
    }

}
