using UnityEngine;

public class DoorOpen : Interactable
{
    public GameObject door;
    public bool open;
    /// <summary>
    /// Flips between open and close on each press, so the door counter goes up and down in matching
    /// pairs.
    /// </summary>
    public override void interact()
    {
        print("YEEET");
        if (open == false)
        {
            door.GetComponent<door>().open();
            open = true;
        }
        else
        {
            door.GetComponent<door>().close();
            open = false;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
