/*
 * Each frame, it activates the audio handler only while the active scene is named "Hub" and
 * deactivates it in every other scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioToggler : MonoBehaviour
{
    public GameObject audioHandler;

    private void Update()
    {
        if (SceneManager.GetActiveScene().name == "Hub")
        {
            audioHandler.SetActive(true);
        }
        else
        {
            audioHandler.SetActive(false);
        }
    }
}
