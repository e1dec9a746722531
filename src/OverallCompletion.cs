/*
 * Holds the count and names of completed levels on an object that DontDestroyOnLoad keeps alive
 * across scene loads.
 */
using System.Collections.Generic;
using UnityEngine;

public class OverallCompletion : MonoBehaviour
{
    public int totalComplete;
    public List<string> completedLevels = new List<string>();

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
