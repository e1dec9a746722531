using UnityEngine;

public class Idle : MonoBehaviour
{
    public GameObject player;
    public Vector3 up;
    public Vector3 startpos;

    // Start is called before the first frame update
    void Start()
    {
        startpos = transform.position;
        if (player == null) {
            // Falls back to the camera's parent object, which must exist or this throws.
            player = Camera.main.transform.parent.transform.gameObject;
        }
    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(player.transform.position, up);
        // Bobs between startpos.y and startpos.y + 0.2, since sin + 1 spans 0 to 2, one cycle
        // every π seconds.
        transform.position = new Vector3(startpos.x, startpos.y + 0.1f*(Mathf.Sin(Time.time * 2f) + 1), startpos.z);
    }
}
