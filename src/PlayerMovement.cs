using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    private float Push = 8000f;

    public float lastDir;

    public bool isGrounded;
    public MonoBehaviour specialscript;


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!gameObject.GetComponent<Rigidbody>().isKinematic)
        {
        // Horizontal drag is four times the velocity against it each physics step, shared out over
        // the frames between steps; vertical speed is left alone for gravity and jumps.
        Vector3 airDrag = -4 * GetComponent<Rigidbody>().velocity * (Time.deltaTime / Time.fixedDeltaTime);
        GetComponent<Rigidbody>().AddForce(new Vector3(airDrag.x, 0, airDrag.z));
        Vector3 velocity = GetComponent<Rigidbody>().velocity;

        // Below 0.05 the body is stopped outright so it does not creep forever under drag.
        if (velocity.magnitude <= 0.05f)
        {
            GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        }
        }
    }

    public void Move()
    {
        if (!gameObject.GetComponent<Rigidbody>().isKinematic)
        {
            // The grounded test is a thin box cast half a unit down, matching the one PickupBot
            // uses.
            if (Physics.BoxCast(transform.position, new Vector3(0.44f, 0.01f, 0.44f), -Vector3.up, gameObject.transform.rotation, 0.5f))
            {
                // Because PickupBot.child is static, any carried block stops jumps only for robots
                // with a PickupBot.
                if (PickupBot.child == null || gameObject.GetComponent<PickupBot>() == null)
                {
                    if (Input.GetKeyDown("space"))
                    {
                        Vector3 jump = new Vector3(0, 250, 0);
                        GetComponent<Rigidbody>().AddForce(jump);
                    }
                }
            }
            if (Input.GetKey("d"))
            {
                //Use transform rotate and delta time
                transform.Rotate(0f, 75f * Time.deltaTime, 0f);
            }
            if (Input.GetKey("a"))
            {
                //Use transform rotate and delta time
                transform.Rotate(0f, -75f * Time.deltaTime, 0f);
            }

            // The 5 unit speed cap gates only new thrust; existing speed is not clamped.
            if (GetComponent<Rigidbody>().velocity.magnitude <= 5f)
            {
                if (Input.GetKey("w"))
                {
                    // Thrust is scaled by deltaTime, e.g. 8000 × 0.016 gives about 128 per frame
                    // at 60 fps.
                    GetComponent<Rigidbody>().AddForce(Push * transform.forward * Time.deltaTime);
                    lastDir = 0f;
                }
                if (Input.GetKey("s"))
                {
                    GetComponent<Rigidbody>().AddForce(-Push * transform.forward * Time.deltaTime);
                    lastDir = 1f;
                }
            }
        }
    }
}
