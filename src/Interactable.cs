using UnityEngine;

/// <summary>
/// Base for anything the player can use; subclasses put their response in interact.
/// </summary>
public abstract class Interactable : MonoBehaviour
{

    public abstract void interact();

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
