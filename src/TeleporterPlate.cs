/*
 * Fires both linked telepads when a Grabbable-tagged object, or a tagged child of one, touches the
 * plate, and remembers that object in itemOn so it does not fire again until it leaves.
 */
using UnityEngine;

public class TeleporterPlate : MonoBehaviour
{
    public GameObject teleporter;
    public GameObject teleporter2;
    public GameObject itemOn;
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
         print("stuff");
         foreach (Transform child in collision.transform.GetComponentsInChildren<Transform>()) {
            // Each tagged child that differs from itemOn fires both pads, so children A and B in
            // one contact fire twice.
            if (child.tag == "Grabbable" && child.gameObject != itemOn) {
             teleporter.GetComponent<Telepad>().teleport();
                teleporter2.GetComponent<Telepad>().teleport();
             itemOn = child.gameObject;
            }
         }

    }

    void OnCollisionExit(Collision collision)
    {
         print("other stuff");
         foreach (Transform child in collision.transform.GetComponentsInChildren<Transform>()) {
            if (child.tag == "Grabbable" && child.gameObject == itemOn) {
             // Resets itemOn to the plate's own object, so the item fires again on its next
             // contact.
             itemOn = gameObject;
            }
         }

    }
}
