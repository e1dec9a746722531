using UnityEngine;

/// <summary>
/// Holds no behaviour; used only as a component on an object.
/// </summary>
public class Telebox : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    
}
