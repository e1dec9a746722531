/*
 * Pulls every other bot into free cells around this one when Left Shift is pressed. Start gathers
 * bots by tag and removes this bot from the list. If the Tesseract is parented to Pushy at that
 * moment, it is unparented, the static PickupBot hold is cleared, and it takes this bot's slot. On
 * Left Shift, Update makes each listed object non-kinematic and moves it into the first open cell
 * of an eight-cell ring.
 */
using UnityEngine;

public class TeleportBot : MonoBehaviour
{
    /// <summary>
    /// Start replaces this with the found bots, so the length equals the bot count. This bot's slot
    /// becomes null or the Tesseract.
    /// </summary>
    public GameObject[] Bots = new GameObject[5];

    public GameObject Tesseract;
    public GameObject Pushy;

    // Start is called before the first frame update
    void Start()
    {
        Bots = GameObject.FindGameObjectsWithTag("Bot");
        for (int i = 0; i < Bots.Length; i++)
        {
            if (Bots[i] == this.gameObject)
            {
                Bots[i] = null;
                // This runs only for this bot's own slot, so the Tesseract takes that slot instead
                // of adding one. Clearing PickupBot.child stops it from being treated as held.
                if (Tesseract != null && Tesseract.GetComponentInParent<Transform>() != null && Tesseract.transform.parent == Pushy.transform)
                {
                    Tesseract.transform.parent = null;
                    PickupBot.child = null;
                    Bots[i] = Tesseract;
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            // hold is the index of the last cell filled, and cell k needs hold ≤ k−1, so cells are
            // used in order. With hold = 2, the next bot fails cells 1 and 2 and tries cell 3
            // first. An object that finds no open cell stays where it is.
            int hold = 0;

            foreach (GameObject child in Bots)
            {
                if (child != null)
                {
                    // Kinematic bots, such as a carried block, become dynamic so physics moves
                    // them after they land.
                    if (child.GetComponent<Rigidbody>().isKinematic)
                    {
                        child.GetComponent<Rigidbody>().isKinematic = false;
                    }

                    // The cell order is +x, −x, +z, −z, then the four diagonals. Each cell is
                    // tested with a box just under one unit wide, raised 0.1. The moved object is
                    // placed at this bot's own height.
                    if (!Physics.CheckBox(gameObject.transform.position + new Vector3(1, 0.1f, 0), new Vector3(0.49f, 0.49f, 0.49f)) && hold == 0)
                    {
                        hold = 1;
                        // The transform is set directly rather than through the Rigidbody, so the
                        // object's velocity is unchanged.
                        child.transform.position = gameObject.transform.position + new Vector3(1, 0, 0);
                    }
                    else if (!Physics.CheckBox(gameObject.transform.position + new Vector3(-1, 0.1f, 0), new Vector3(0.49f, 0.49f, 0.49f)) && hold <= 1)
                    {
                        hold = 2;
                        child.transform.position = gameObject.transform.position + new Vector3(-1, 0, 0);
                    }
                    else if (!Physics.CheckBox(gameObject.transform.position + new Vector3(0, 0.1f, 1), new Vector3(0.49f, 0.49f, 0.49f)) && hold <= 2)
                    {
                        hold = 3;
                        child.transform.position = gameObject.transform.position + new Vector3(0, 0, 1);
                    }
                    else if (!Physics.CheckBox(gameObject.transform.position + new Vector3(0, 0.1f, -1), new Vector3(0.49f, 0.49f, 0.49f)) && hold <= 3)
                    {
                        hold = 4;
                        child.transform.position = gameObject.transform.position + new Vector3(0, 0, -1);
                    }
                    else if (!Physics.CheckBox(gameObject.transform.position + new Vector3(1, 0.1f, 1), new Vector3(0.49f, 0.49f, 0.49f)) && hold <= 4)
                    {
                        hold = 5;
                        child.transform.position = gameObject.transform.position + new Vector3(1, 0, 1);
                    }
                    else if (!Physics.CheckBox(gameObject.transform.position + new Vector3(-1, 0.1f, 1), new Vector3(0.49f, 0.49f, 0.49f)) && hold <= 5)
                    {
                        hold = 6;
                        child.transform.position = gameObject.transform.position + new Vector3(-1, 0, 1);
                    }
                    else if (!Physics.CheckBox(gameObject.transform.position + new Vector3(1, 0.1f, -1), new Vector3(0.49f, 0.49f, 0.49f)) && hold <= 6)
                    {
                        hold = 7;
                        child.transform.position = gameObject.transform.position + new Vector3(1, 0, -1);
                    }
                    else if (!Physics.CheckBox(gameObject.transform.position + new Vector3(-1, 0.1f, -1), new Vector3(0.49f, 0.49f, 0.49f)) && hold <= 7)
                    {
                        hold = 8;
                        child.transform.position = gameObject.transform.position + new Vector3(-1, 0, -1);
                    }
                }
            }
        }
    }
}
