/*
 * Shows tutorialMessage while the current player stays in this trigger, optionally only for
 * players listed in specificBots, and clears the text when that player leaves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialMessage : MonoBehaviour
{
    public List<GameObject> specificBots = new List<GameObject>();
    public Text tutorialText;

    public GameObject playerManager;

    public string tutorialMessage;

    private PlayerManager playerInfo;


    private void Start()
    {
        playerInfo = playerManager.GetComponent<PlayerManager>();
    }


    void OnTriggerStay(Collider other)
    {
        bool flag = false;
        // Bots are matched by name, not by object, and an empty list lets every player see the
        // message.
        if (specificBots.Count != 0)
        {
            for (int i = 0; i < specificBots.Count; i++)
            {
                if (playerInfo.currentPlayer.name == specificBots[i].name)
                {
                    flag = true;
                    break;
                }
            }
        }
        else if (specificBots.Count == 0)
        {    
                 flag = true;
        }
        else
        {
            flag = false;
        }
        // The collider is also compared by name with the current player, so only that player's
        // collider sets the text.
        if (other.name == playerInfo.currentPlayer.name & flag)
        {

            tutorialText.text = tutorialMessage;
        }



    }
    void OnTriggerExit(Collider other)
    {
        if (other.name == playerInfo.currentPlayer.name)
        {
            tutorialText.text = "";
        }



    }
}
