using System.Collections.Generic;
using UnityEngine;

public class DoorDoublePressurePlate : MonoBehaviour
{
    public GameObject door;
    public GameObject other;
    public List<GameObject> itemsOn = new List<GameObject>();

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
            // Skipping itemsOn stops a block that is already resting here from counting again.
            if (f.tag == "Grabbable" && !itemsOn.Contains(f.gameObject))
            {
                itemsOn.Add(f.gameObject);
                pressed = true;
                // The door opens only when the first block presses this plate and the paired plate
                // was already pressed.
                if (itemsOn.Count == 1 && other.GetComponent<DoorDoublePressurePlate>().pressed == true)
                {
                    door.GetComponent<door>().open();
                }
            }
        }
    }

    void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.tag == "Grabbable" && itemsOn.Contains(collision.gameObject))
        {
            // The plate stays pressed while another block is still on it.
            itemsOn.Remove(collision.gameObject);
            pressed = itemsOn.Count > 0;

            // Closes only if the other plate is still held; with both released the door is left as
            // it is.
            if (!pressed && other.GetComponent<DoorDoublePressurePlate>().pressed == true)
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
                if (f.tag == "Grabbable" && itemsOn.Contains(f.gameObject))
                {
                    Debug.Log(f.name);
                    itemsOn.Remove(f.gameObject);
                    pressed = itemsOn.Count > 0;
                    if (!pressed && other.GetComponent<DoorDoublePressurePlate>().pressed == true)
                    {
                        door.GetComponent<door>().close();
                    }
                }
            }
        }

    }
}
