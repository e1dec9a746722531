/*
 * Lets a bot carry one grabbable block in front of it. Left Shift drops the held block, or picks
 * one up if a Grabbable lies within 2 units ahead and the bot stands on something. Picking up
 * parents the block, makes it kinematic, disables its collider and stretches the bot's own
 * collider forward over it. Each later frame eases the block to a spot just ahead. child is
 * static, so the held block is shared with every PickupBot and is also read by PlayerMovement and
 * TeleportBot.
 */
using UnityEngine;

public class PickupBot : MonoBehaviour
{
    RaycastHit hit;

    public static GameObject child;

    public GameObject Tesseract;

    // Update is called once per frame
    void Update()
    {
        // With nothing held, any Grabbable still under this bot in the hierarchy is unparented.
        // This catches blocks left attached after child was cleared elsewhere, as TeleportBot
        // does.
        if (child == null)
        {
            foreach(Transform t in GetComponentsInChildren<Transform>())
            {
                if (t.tag == "Grabbable")
                {
                    t.parent = null;
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.LeftShift))
            {
                if (child != null)
                {
                    child.GetComponent<Rigidbody>().isKinematic = false;
                    child.GetComponent<BoxCollider>().enabled = true;
                    child.transform.parent = null;
                    child = null;
                    // The collider shrinks back to the bot's own 0.9 cube, centered on it.
                    gameObject.GetComponent<BoxCollider>().size = new Vector3(0.9f, 0.9f, 0.9f);
                    gameObject.GetComponent<BoxCollider>().center = new Vector3(0, 0, 0);
                
                 }
                 else if (Physics.Raycast(transform.position, transform.forward, out hit, 2f))
                 {
                    // Pickup needs the box cast of 0.5 units downward to hit something, which acts
                    // as a grounded check. It also needs the forward ray to hit a Grabbable.
                    if (hit.collider.gameObject.tag == "Grabbable" && Physics.BoxCast(transform.position, new Vector3(0.44f, 0.01f, 0.44f), -Vector3.up, gameObject.transform.rotation, 0.5f))
                    {
                        hit.collider.gameObject.transform.SetParent(gameObject.transform);
                        child = hit.collider.gameObject;
                        child.GetComponent<Rigidbody>().isKinematic = true;
                        child.GetComponent<BoxCollider>().enabled = false;
                        // The collider becomes 2.25 deep and is centered 0.6 forward, spanning z
                        // from -0.525 to 1.725. This covers the block, whose own collider is off.
                        gameObject.GetComponent<BoxCollider>().size = new Vector3(1, 1, 2.25f);
                        gameObject.GetComponent<BoxCollider>().center = new Vector3(0, 0, 0.6f);
                    }
                 }
            }
        if (child != null)
        {
            // Easing continues until both the angle and the distance are within 0.01 of the
            // targets.
            if (Vector3.Angle(child.transform.rotation.eulerAngles, gameObject.transform.rotation.eulerAngles) > 0.01f || Vector3.Distance(child.transform.position, gameObject.transform.position + transform.forward) > 0.01f)
            {
                // Yaw is taken 10% of the way from the bot's yaw toward that yaw rounded to a
                // multiple of 90. A bot at 100 degrees gives 100 + 0.1 × (90 − 100) = 99.
                child.transform.eulerAngles = new Vector3(gameObject.transform.rotation.eulerAngles.x, Mathf.Lerp(gameObject.transform.rotation.eulerAngles.y, (Mathf.Round(gameObject.transform.rotation.eulerAngles.y/90f)*90f), 0.1f), gameObject.transform.rotation.eulerAngles.z);
                // The block closes 10% of its gap to a point 1.2 units ahead each frame.
                child.transform.position = Vector3.Lerp(child.transform.position, gameObject.transform.position + transform.forward * 1.2f, 0.1f);
            }
            else
            {
                child.transform.rotation = gameObject.transform.rotation;
                child.transform.position = gameObject.transform.position + transform.forward;
            }
        }
    }

    /// <summary>
    /// When this component is disabled, a held block is dropped and the bot's collider is restored.
    /// The Tesseract instead stays parented, kinematic and recorded in child, with only its
    /// collider re-enabled.
    /// </summary>
    void OnDisable()
    {
        if (child != null)
        {
            if (child != Tesseract)
            {
                child.GetComponent<Rigidbody>().isKinematic = false;
                child.GetComponent<BoxCollider>().enabled = true;
                gameObject.GetComponent<BoxCollider>().size = new Vector3(0.9f, 0.9f, 0.9f);
                gameObject.GetComponent<BoxCollider>().center = new Vector3(0, 0, 0);
                child.transform.parent = null;
                child = null;
            }
            else
            {
                child.GetComponent<BoxCollider>().enabled = true;
                gameObject.GetComponent<BoxCollider>().size = new Vector3(0.9f, 0.9f, 0.9f);
                gameObject.GetComponent<BoxCollider>().center = new Vector3(0, 0, 0);
            }
        }
    }
}
