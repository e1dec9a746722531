using UnityEngine;

public class DoorDoublePressurePlate : MonoBehaviour
{
    public GameObject door;
    public GameObject other;
    public GameObject itemOn;

    public bool pressed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter(Collision collision)
    {
        // Checks every transform under the colliding object, so a block carried as a child of a
        // robot also presses the plate.
        foreach (Transform f in collision.transform.GetComponentsInChildren<Transform>())
        {
            // Skipping itemOn stops a block that is already resting here from counting again.
            if (f.tag == "Grabbable" && f.gameObject != itemOn)
            {
                itemOn = f.gameObject;
                pressed = true;
                // The door opens only when this plate is pressed and the paired plate was already
                // pressed.
                if (other.GetComponent<DoorDoublePressurePlate>().pressed == true)
                {
                    door.GetComponent<door>().open();
                }
            }
        }
    }

    void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.tag == "Grabbable" && collision.gameObject == itemOn)
        {
            // Pointing itemOn at the plate itself clears it without null, so the next block counts
            // as new.
            itemOn = this.gameObject;
            pressed = false;

            // Closes only if the other plate is still held; with both released the door is left as
            // it is.
            if (other.GetComponent<DoorDoublePressurePlate>().pressed == true)
            {
                door.GetComponent<door>().close();
            }
        }
        else
        {
            // The leaving object may be a carrier, so its children are searched for the recorded
            // block.
            foreach (Transform f in collision.transform.GetComponentsInChildren<Transform>())
            {
                if (f.tag == "Grabbable" && f.gameObject == itemOn)
                {
                    Debug.Log(f.name);
                    itemOn = this.gameObject;
                    pressed = false;
                    if (other.GetComponent<DoorDoublePressurePlate>().pressed == true)
                    {
                        door.GetComponent<door>().close();
                    }
                }
            }
        }

    }
}
