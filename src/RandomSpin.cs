using UnityEngine;

public class RandomSpin : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Turns 25 degrees per second on every axis, independent of frame rate.
        transform.Rotate(new Vector3(Time.deltaTime * 25, Time.deltaTime * 25, Time.deltaTime * 25));
    }
}
