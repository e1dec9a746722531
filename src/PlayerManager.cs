/*
 * Tracks which bot the player controls and drives it each frame. Bots are collected by tag at
 * Start. A left click on a Bot, or a number key 1–4, switches currentPlayer: the old bot's
 * specialscript is disabled, the new bot's is enabled, CameraScript is pointed at the new bot, and
 * the reference point's trail shows for half a second. Update ends by calling Move on the current
 * bot's PlayerMovement, so only the selected bot is steered through Move.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    public GameObject currentPlayer;
    public GameObject referencePoint;

    /// <summary>
    /// Start replaces this 4-slot array with whatever FindGameObjectsWithTag returns. Its length
    /// becomes the number of bots found, in the order that call returns them.
    /// </summary>
    public GameObject[] Bots = new GameObject[4];

    // Start is called before the first frame update
    void Start()
    {
        // The trail is off except during the half-second after a switch.
        referencePoint.GetComponent<TrailRenderer>().enabled = false;

        Bots = GameObject.FindGameObjectsWithTag("Bot");
    }

    // Update is called once per frame
    void Update()
    {

        RaycastHit hit;
        if (Input.GetMouseButtonDown(0))
        {
            // The ray goes from the mouse through the main camera. Only a hit tagged Bot switches
            // control, even when it is already the current bot.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
            {
                Debug.Log("hit");
                if (hit.transform.tag == "Bot")
                {
                    referencePoint.GetComponent<TrailRenderer>().enabled = true;
                    // Clear drops old trail points, so the streak starts at the rig's current
                    // spot.
                    referencePoint.GetComponent<TrailRenderer>().Clear();
                    // The outgoing bot's specialscript is disabled before currentPlayer changes,
                    // so such a script is enabled only on the controlled bot.
                    if (currentPlayer.GetComponent<PlayerMovement>().specialscript != null)
                    {
                        currentPlayer.GetComponent<PlayerMovement>().specialscript.enabled = false;
                    }
                    currentPlayer = hit.transform.gameObject;
                    if (currentPlayer.GetComponent<PlayerMovement>().specialscript != null)
                    {
                        currentPlayer.GetComponent<PlayerMovement>().specialscript.enabled = true;
                    }
                    // The camera rig on the reference point now follows the new bot.
                    referencePoint.GetComponent<CameraScript>().currentRobot = currentPlayer;
                    // Every switch starts its own timer. For example, after switches 0.3 s apart,
                    // the first timer hides the trail only 0.2 s after the second switch.
                    StartCoroutine(WaitTime());
                }
            }
        }

        // Number keys pick Bots by index; a key past the number of found bots is ignored.
        if (Input.GetKeyDown("1"))
        {
            referencePoint.GetComponent<TrailRenderer>().enabled = true;
            referencePoint.GetComponent<TrailRenderer>().Clear();
            if (currentPlayer.GetComponent<PlayerMovement>().specialscript != null)
            {
                currentPlayer.GetComponent<PlayerMovement>().specialscript.enabled = false;
            }
            // Key 1 has no length check, so Bots must hold at least one object here.
            currentPlayer = Bots[0];
            if (currentPlayer.GetComponent<PlayerMovement>().specialscript != null)
            {
                currentPlayer.GetComponent<PlayerMovement>().specialscript.enabled = true;
            }
            referencePoint.GetComponent<CameraScript>().currentRobot = currentPlayer;
            StartCoroutine(WaitTime());
        }
        if (Input.GetKeyDown("2") && Bots.Length > 1)
        {
            referencePoint.GetComponent<TrailRenderer>().enabled = true;
            referencePoint.GetComponent<TrailRenderer>().Clear();
            if (currentPlayer.GetComponent<PlayerMovement>().specialscript != null)
            {
                currentPlayer.GetComponent<PlayerMovement>().specialscript.enabled = false;
            }
            currentPlayer = Bots[1];
            if (currentPlayer.GetComponent<PlayerMovement>().specialscript != null)
            {
                currentPlayer.GetComponent<PlayerMovement>().specialscript.enabled = true;
            }
            referencePoint.GetComponent<CameraScript>().currentRobot = currentPlayer;
            StartCoroutine(WaitTime());
        }
        if (Input.GetKeyDown("3") && Bots.Length > 2)
        {
            referencePoint.GetComponent<TrailRenderer>().enabled = true;
            referencePoint.GetComponent<TrailRenderer>().Clear();
            if (currentPlayer.GetComponent<PlayerMovement>().specialscript != null)
            {
                currentPlayer.GetComponent<PlayerMovement>().specialscript.enabled = false;
            }
            currentPlayer = Bots[2];
            if (currentPlayer.GetComponent<PlayerMovement>().specialscript != null)
            {
                currentPlayer.GetComponent<PlayerMovement>().specialscript.enabled = true;
            }
            referencePoint.GetComponent<CameraScript>().currentRobot = currentPlayer;
            StartCoroutine(WaitTime());
        }
        if (Input.GetKeyDown("4") && Bots.Length > 3)
        {
            referencePoint.GetComponent<TrailRenderer>().enabled = true;
            referencePoint.GetComponent<TrailRenderer>().Clear();
            if (currentPlayer.GetComponent<PlayerMovement>().specialscript != null)
            {
                currentPlayer.GetComponent<PlayerMovement>().specialscript.enabled = false;
            }
            currentPlayer = Bots[3];
            if (currentPlayer.GetComponent<PlayerMovement>().specialscript != null)
            {
                currentPlayer.GetComponent<PlayerMovement>().specialscript.enabled = true;
            }
            referencePoint.GetComponent<CameraScript>().currentRobot = currentPlayer;
            StartCoroutine(WaitTime());
        }

        // This runs every frame whether or not a switch happened. currentPlayer must carry a
        // PlayerMovement.
        currentPlayer.GetComponent<PlayerMovement>().Move();
    }

    /// <summary>
    /// This hides the trail 0.5 s after the switch that started it.
    /// </summary>
    IEnumerator WaitTime()
    {
        yield return new WaitForSeconds(0.5f);
        referencePoint.GetComponent<TrailRenderer>().enabled = false;
    }

    public void move(GameObject destination)
    {
    }
}
