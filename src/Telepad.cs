using UnityEngine;

public class Telepad : MonoBehaviour
{

    RaycastHit hit;

    public GameObject Telepad2;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }
    

    public void teleport()
    {
       if (Physics.Raycast(transform.position, new Vector3(0,1,0),out hit, 0.5f))
        {
            // Keeps the object's offset from this pad, so it lands at the same relative spot on
            // Telepad2.
            hit.transform.position = hit.transform.position - transform.position + Telepad2.transform.position;
        }
        
    }
}
