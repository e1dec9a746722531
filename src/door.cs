/*
 * Slides two door panels apart and back. Start records each panel's closed and open positions,
 * open and close change a request count, and Update eases the panels open while openOn is at least
 * toOpen, and closed otherwise.
 */
using UnityEngine;

public class door : MonoBehaviour
{

    public GameObject right;
    public GameObject left;
    public bool vertical;
    public float distance;

    /// <summary>
    /// With toOpen 2, one open call leaves the door shut and a second opens it; toOpen 0 opens it
    /// from the start.
    /// </summary>
    public int openOn;
    public int toOpen;

private Vector3 leftPosInitial;
private Vector3 leftPosFinal;

private Vector3 rightPosInitial;
private Vector3 rightPosFinal;
    // Start is called before the first frame update
    void Start()
    {
        if (vertical == true)
        {
            leftPosInitial = left.transform.position;
            // Vertical panels part up and down: forward (0,0,1) gives the offset (0,-1,0), so the
            // left panel rises one unit and the right one drops.
            leftPosFinal = left.transform.position - new Vector3(0, -transform.forward.z, -transform.forward.x);

            rightPosInitial = right.transform.position;
            rightPosFinal = right.transform.position + new Vector3(0, -transform.forward.z, -transform.forward.x);

        }
        else
        {
            leftPosInitial = left.transform.position;
            // The offset is forward turned a quarter turn in the ground plane: forward (0,0,1)
            // gives (1,0,0), moving left toward -x and right toward +x.
            leftPosFinal = left.transform.position - new Vector3(transform.forward.z, 0, -transform.forward.x);

            rightPosInitial = right.transform.position;
            rightPosFinal = right.transform.position + new Vector3(transform.forward.z, 0, -transform.forward.x);


        }


    }

    // Update is called once per frame
    void Update()
    {     
        if (openOn >= toOpen)
        {
            // Each frame covers a tenth of the remaining gap, so a 1 unit gap becomes 0.9, then
            // 0.81; closing uses 0.2 and so returns faster.
            left.transform.position = Vector3.Lerp(left.transform.position, leftPosFinal, 0.1f);
            right.transform.position = Vector3.Lerp(right.transform.position, rightPosFinal, 0.1f);
        }
        else
        {
            left.transform.position = Vector3.Lerp(left.transform.position, leftPosInitial, 0.2f);
            right.transform.position = Vector3.Lerp(right.transform.position, rightPosInitial, 0.2f);
        }
        distance = Vector3.Distance(right.transform.position, left.transform.position);
    }


    public void open()
    {
        openOn = openOn + 1;
    }
    
    public void close()
    {
        openOn = openOn - 1;
    }

}
