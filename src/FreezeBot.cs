using UnityEngine;

public class FreezeBot : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            // Toggles freezing: a kinematic body ignores forces, and PlayerMovement skips drag and
            // input while it is set.
            gameObject.GetComponent<Rigidbody>().isKinematic = !gameObject.GetComponent<Rigidbody>().isKinematic;
        }
    }
}
