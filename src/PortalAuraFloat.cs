using UnityEngine;

public class PortalAuraFloat : MonoBehaviour
{

    public Vector3 startpos;
    public float wave;
    // Start is called before the first frame update
    void Start()
    {
        startpos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Sine of 0.75 rad/s scaled to 0.1, so the aura bobs by 0.1 around a point 0.25 below
        // where it started.
        wave = Mathf.Sin(Time.time * 0.75f) * 0.1f;
        transform.position = startpos - new Vector3(0, wave + 0.25f, 0);
    }
}
