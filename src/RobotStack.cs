using UnityEngine;

public class RobotStack : MonoBehaviour
{
    public GameObject lower;
    public Vector3 newpos;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Follows the lower object 0.9 units above it, closing 10% of the gap each frame so it
        // lags behind.
        newpos = new Vector3(lower.transform.position.x, lower.transform.position.y + 0.9f, lower.transform.position.z);
        transform.position = Vector3.Lerp(transform.position, newpos, 0.1f);
        transform.rotation = Quaternion.Lerp(transform.rotation, lower.transform.rotation, 0.1f);
    }
}
