using UnityEngine;

public class Music : MonoBehaviour
{
    public AudioSource MpPlayer;
    public AudioClip FirstClip;
    AudioClip SecondClip;
    /// <summary>
    /// Static, so the value is shared by every Music instance and kept across scene loads.
    /// </summary>
    public static float Volume = 1.0f; 
    // Start is called before the first frame update
    void Start()
    {
        MpPlayer.clip = FirstClip;
        // Loops the first clip for as long as the scene runs.
        MpPlayer.loop = true;
        MpPlayer.volume = Volume;
        MpPlayer.Play();
    }

   
}
