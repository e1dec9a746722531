using UnityEngine;

public class DoorOpenPressurePlate : MonoBehaviour
{
    public GameObject door;
    public GameObject itemOn;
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
            if (child.tag == "Grabbable" && child.gameObject != itemOn) {
             door.GetComponent<door>().open();
             itemOn = child.gameObject;
            }
         }

    }

    /// <summary>
    /// Removes one from the counter only for the item that was recorded, which keeps opens and
    /// closes paired.
    /// </summary>
    void OnCollisionExit(Collision collision)
    {
         print("other stuff");
         foreach (Transform child in collision.transform.GetComponentsInChildren<Transform>()) {
            if (child.tag == "Grabbable" && child.gameObject == itemOn) {
             door.GetComponent<door>().close();
             // The plate stands for empty here because it never matches a grabbable child.
             itemOn = gameObject;
            }
         }

    }
}
