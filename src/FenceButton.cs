/*
 * Interacting calls ByeKiddos on the assigned object's Fence component.
 */
using UnityEngine;

public class FenceButton : Interactable
{
    public GameObject Fence; 
    public override void interact()
    {
        Fence.GetComponent<Fence>().ByeKiddos();
    }
}
