/*
 * Toggles a pause panel with Escape and offers resume, quit and restart; restart starts the
 * fade-out and reloads the active scene after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class OptionsMenu : MonoBehaviour
{

    public GameObject options;
    public GameObject fadeToBlack;
    public bool enabled;
    // Start is called before the first frame update
    void Start()
    {
        options.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("press");
            
            if (enabled)
            {
               Time.timeScale = 1.0f;
               options.SetActive(false);
               enabled = false;
            } else
            {
               // A time scale of zero stops Time.deltaTime-driven motion while the panel is shown.
               Time.timeScale = 0.0f;
               options.SetActive(true);
               enabled = true;
            }
        }

    }

    public void leave()
    {
        Debug.Log("press");
        Time.timeScale = 1.0f;
        options.SetActive(false);
        enabled = false;
    }

    public void exitGame()
    {
        Application.Quit();
    }

    public void restart()
    {
        fadeToBlack.SetActive(true);
        fadeToBlack.GetComponent<FadeToBlack>().fadeToBlack();
        // Time is unpaused before the coroutine because WaitForSeconds counts scaled time and
        // would never finish at a time scale of zero.
        Time.timeScale = 1.0f;
        StartCoroutine(waiter());
    }

    IEnumerator waiter()
    {

        // One second matches the fade-out rate of one alpha unit per second.
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene (SceneManager.GetActiveScene ().name);

    }
}
