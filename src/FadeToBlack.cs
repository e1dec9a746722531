/*
 * Fades a full-screen image. It starts opaque and fades in to clear, then hides itself;
 * fadeToBlack later raises the alpha back to black, which OptionsMenu.restart uses before
 * reloading the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeToBlack : MonoBehaviour
{   [SerializeField] public GameObject img;
    [SerializeField] public bool startFadeOut;
    [SerializeField] public bool startFadein;

    // Start is called before the first frame update
    void Start()
    {
        startFadein = true;
        Color tempColor = (img.GetComponent<Image>()).color;
        tempColor.a = 1f;
        img.GetComponent<Image>().color = tempColor;
    }

    // Update is called once per frame
    void Update()
    {   
        if (startFadeOut)
        {
           Color tempColor = (img.GetComponent<Image>()).color;
           tempColor.a = tempColor.a + 1f * (Time.deltaTime);
           img.GetComponent<Image>().color = tempColor; 
        }
        if (startFadein)
        {
            Color tempColor = (img.GetComponent<Image>()).color;
            // Alpha drops by one per second, so the fade-in from 1 takes about one second whatever
            // the frame rate.
            tempColor.a = tempColor.a - 1f * (Time.deltaTime);
            if (tempColor.a <= 0f)
            {
                startFadein = false;
                // The image is deactivated once clear, so fade-out callers must activate it again
                // first.
                img.SetActive(false);
            }
           img.GetComponent<Image>().color = tempColor; 
        }
    }

    public void fadeToBlack()
    {
        startFadeOut = true;
    }

}
