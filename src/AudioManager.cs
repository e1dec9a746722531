/*
 * Raises each instrument track to full volume once its level name appears in the completion list.
 * Awake caches the four AudioSource components and the OverallCompletion component from the
 * assigned objects, and OnEnable then reads completedLevels. Instruments whose level is not
 * recorded keep whatever volume they already had.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public GameObject completionHandler;

    public GameObject stringsObject;
    public GameObject drumsObject;
    public GameObject windsObject;
    public GameObject brassObject;

    AudioSource strings;
    AudioSource drums;
    AudioSource winds;
    AudioSource brass;

    OverallCompletion complete;
    
    void Awake()
    {
        strings = stringsObject.GetComponent<AudioSource>();
        drums = drumsObject.GetComponent<AudioSource>();
        winds = windsObject.GetComponent<AudioSource>();
        brass = brassObject.GetComponent<AudioSource>();

        complete = completionHandler.GetComponent<OverallCompletion>();
    }

    private void OnEnable()
    {
        // This runs on every enable, so re-enabling the object picks up levels recorded since the
        // last time. Names that match no instrument are ignored, duplicate names only set volume 1
        // again, and no volume is ever lowered here.
        for (int i = 0; i < complete.completedLevels.Count; i++)
        {
            if (complete.completedLevels[i] == "Strings")
            {
                strings.volume = 1;    
            }
            else if (complete.completedLevels[i] == "Drums")
            {
                drums.volume = 1;
            }
            else if (complete.completedLevels[i] == "Winds")
            {
                winds.volume = 1;
            }
            else if (complete.completedLevels[i] == "Brass")
            {
                brass.volume = 1;
            }
        }
    }
}
