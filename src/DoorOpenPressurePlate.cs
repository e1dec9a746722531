using System.Collections.Generic;
using UnityEngine;

public class DoorOpenPressurePlate : MonoBehaviour
{
    public GameObject door;
    public List<GameObject> itemsOn = new List<GameObject>();
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Adds one to the door's counter for each new grabbable, so weighted doors can need several
    /// plates.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
         print("stuff");
         foreach (Transform child in collision.transform.GetComponentsInChildren<Transform>()) {
            if (child.tag == "Grabbable" && !itemsOn.Contains(child.gameObject)) {
             door.GetComponent<door>().open();
             itemsOn.Add(child.gameObject);
            }
         }

    }

    /// <summary>
    /// Removes one from the counter for each grabbable that was counted, which keeps opens and
    /// closes paired.
    /// </summary>
    void OnCollisionExit(Collision collision)
    {
         print("other stuff");
         foreach (Transform child in collision.transform.GetComponentsInChildren<Transform>()) {
            if (child.tag == "Grabbable" && itemsOn.Contains(child.gameObject)) {
             door.GetComponent<door>().close();
             itemsOn.Remove(child.gameObject);
            }
         }

    }
}
