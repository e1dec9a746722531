/*
 * A battery that is placed into its station with Left Shift once it is within 0.5 units. It then
 * loses its Rigidbody, is parented to the station and slides into place. Interacting with it opens
 * a door.
 */
using UnityEngine;

public class Battery : Interactable {
    public static bool placed;
    public GameObject BatteryStation;
    public GameObject door;
    public bool intro;

    // Start is called before the first frame update
    void Start() {
        // placed is static and shared by every Battery, so this reset, and any later set, applies
        // to all of them at once.
        placed = false;
    }

    // Update is called once per frame
    void Update() {
        if (placed) {
            if (gameObject.transform.parent == null) {
                gameObject.transform.parent = BatteryStation.transform;
            }
            // Each frame it moves 10% of the remaining local distance, so 1 unit away becomes 0.9,
            // then 0.81. Once under 0.1 units it snaps to the station's origin and zeroes its
            // world rotation.
            if (Vector3.Distance(gameObject.transform.localPosition, new Vector3(0, 0, 0)) >= 0.1f) {
                gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition, new Vector3(0, 0, 0), 0.1F);
            } else {
                gameObject.transform.localPosition =  new Vector3(0, 0, 0);
                gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
            }
        }

        // Removing the Rigidbody stops physics from moving it. The Interactable tag makes it a
        // target for TechBot's Left Shift raycast.
        if (Vector3.Distance(gameObject.transform.position, BatteryStation.transform.position) <= 0.5f) {
            if (Input.GetKeyDown(KeyCode.LeftShift)) {
                Destroy(gameObject.GetComponent<Rigidbody>());
                placed = true;
                gameObject.tag = "Interactable";
            }
        }
    }

    public override void interact() {
        door.GetComponent<door>().open();
        if (intro) {
            // With intro set, using the battery also starts CameraScript's three-second look at
            // its door.
            CameraScript.SpecialLookat = true;
        }
    }
}
