using UnityEngine;

public class Fence : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void ByeKiddos()
    {
        // Gives every box-collided child a Rigidbody and a small push so the pieces fall apart.
        foreach(BoxCollider child in GetComponentsInChildren<BoxCollider>())
        {
            child.gameObject.AddComponent<Rigidbody>();
            // AddComponent already returns the new Rigidbody; this fetches it again.
            child.gameObject.GetComponent<Rigidbody>().AddForce(1, 1, 0);
        }
    }
}
