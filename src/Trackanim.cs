/*
 * Scrolls a track's material offset from WASD input, but only while the object two levels above it
 * is PlayerManager's current player.
 */
using UnityEngine;

public class Trackanim : MonoBehaviour
{
    public bool right = false;
    public float currentspeed;
    public float offset;
    public Material mat;
    /// <summary>
    /// This field hides the inherited Behaviour.enabled, so setting it only gates the scroll code
    /// and never stops Update.
    /// </summary>
    public bool enabled = false;
    public PlayerManager manager;
    // Start is called before the first frame update
    void Start()
    {
        offset = 0;
        // Renderer.material gives this renderer its own material instance, so each track's offset
        // changes independently.
        mat = GetComponent<MeshRenderer>().material;
    }

    // Update is called once per frame
    void Update()
    {
        if (manager.currentPlayer != null && manager.currentPlayer == transform.parent.parent.gameObject)
        {
            enabled = true;
        } else
        {
            enabled = false;
        }

        if (enabled)
        { 
            currentspeed = 0;
            if (Input.GetKey("w"))
            {
                currentspeed = currentspeed + 5;
            }
    
            if (Input.GetKey("a"))
            {
                if (right == false)
                {
                    currentspeed = currentspeed - 5;
                } else
                {
                    currentspeed = currentspeed + 5;
                }
            }

            if (Input.GetKey("s"))
            {
                currentspeed = currentspeed - 5;
            }

            // The right flag flips the turn keys' signs: W plus D gives 10 when right is false and
            // 0 when it is true.
            if (Input.GetKey("d"))
            {
                if (right == false) {
                    currentspeed = currentspeed + 5;

                } else
                {
                    currentspeed = currentspeed - 5;
                }
            }
            // With speed 10 and a 0.02 second frame, the offset falls by 0.2.
            offset = offset + currentspeed * Time.deltaTime * -1;
            mat.SetVector("Vector2_Offset", new Vector2(0, offset));
        }
    }
}
