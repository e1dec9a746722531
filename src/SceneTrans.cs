/*
 * Loads the scene named in Scenename when an object tagged Bot enters this trigger. TechBot calls
 * ChangeScene directly for the same load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneTrans : MonoBehaviour
{
    public string Scenename;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Bot")
        {
            ChangeScene(Scenename);
        }
    }

    public void ChangeScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

}
