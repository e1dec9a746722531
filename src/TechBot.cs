/*
 * Lets a bot use things ahead of it with Left Shift. A raycast of up to 2 units calls interact on
 * an Interactable-tagged target, and a Teleportable target loads its SceneTrans scene. Using an
 * object named Battery also plays the victory sound and records the current scene in
 * OverallCompletion.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TechBot : MonoBehaviour
{
    public GameObject completionManager;
    RaycastHit hit;

    AudioSource victory;

    // Start is called before the first frame update
    void Start()
    {
        victory = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            if (Physics.Raycast(transform.position, transform.forward, out hit, 2f))
            {
                if (hit.collider.gameObject.tag == "Interactable")
                {
                    Debug.Log("YEEET");

                    // The hit object must carry an Interactable component, such as Battery. Its
                    // interact runs before any completion is recorded.
                    hit.transform.GetComponent<Interactable>().interact();

                    // This matches by object name, not by type, so any object named Battery
                    // counts.
                    if (hit.collider.gameObject.name == "Battery")
                    {
                        OverallCompletion manager = completionManager.GetComponent<OverallCompletion>();

                        victory.Play();

                        // Using the battery again in the same level replays the sound but adds
                        // nothing to the records.
                        string scene = SceneManager.GetActiveScene().name;

                        // Tutorial is excluded, and a level already recorded is not counted again.
                        if (scene != "Tutorial" && !manager.completedLevels.Contains(scene))
                        {
                            manager.totalComplete++;
                            manager.completedLevels.Add(scene);
                        }
                    }
                }
                // This is checked separately from the Interactable branch, against the same hit.
                if (hit.collider.gameObject.tag == "Teleportable")
                {
                    var script = hit.transform.GetComponent<SceneTrans>();
                    script.ChangeScene(script.Scenename);
                }
            }
        }
    }
}
