/*
 * Follows the selected robot with easing and can turn a timed look toward a door. While
 * SpecialLookat is clear, LateUpdate chases currentRobot and then either lets the mouse turn the
 * yaw or eases the yaw back toward the robot's heading. When SpecialLookat is set, one WaitTime
 * coroutine points the main camera at the door for three seconds, resets its tilt and clears the
 * flag.
 */
using System.Collections;
using UnityEngine;

public class CameraScript : MonoBehaviour
{
    public GameObject currentRobot;

    public static bool SpecialLookat;

    public GameObject door;

    bool lookingAt;

    // Start is called before the first frame update
    void Start()
    {
        SpecialLookat = false;
    }

    // Update is called once per frame
    private void LateUpdate()
    {
        if (SpecialLookat == false)
        {
            // It moves 5% of the gap per frame while 0.3 units or more away, so a 2-unit gap
            // becomes 1.9 on the next frame.
            if (Vector3.Distance(gameObject.transform.position, currentRobot.transform.position) >= 0.3f)
            {
                gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, currentRobot.transform.position, 0.05f);
            }

            // While still 0.3 units or more away, mouse X turns the yaw even without the right
            // button, at 2 degrees per unit of axis.
            if (Input.GetMouseButton(1) || Vector3.Distance(gameObject.transform.position, currentRobot.transform.position) >= 0.3f)
            {
                float RotY = 2f * Input.GetAxis("Mouse X");
                transform.eulerAngles = transform.eulerAngles + new Vector3(0, RotY, 0);
            }
            else
            {
                // Close and with the right button up, the position snaps exactly onto the robot.
                gameObject.transform.position = currentRobot.transform.position;
                // Within half a degree of 45 degrees past the heading, it holds that offset.
                if (System.Math.Abs((currentRobot.transform.eulerAngles.y + 45) - transform.eulerAngles.y) <= 0.5)
                {
                    transform.eulerAngles = new Vector3(currentRobot.transform.eulerAngles.x, (currentRobot.transform.eulerAngles.y + 45f), currentRobot.transform.eulerAngles.z);
                }
                else
                {
                    // LerpAngle moves the yaw 10% toward the robot's heading and takes the short
                    // way across the 0/360 wrap. Pitch and roll copy the robot.
                    transform.eulerAngles = new Vector3(currentRobot.transform.eulerAngles.x, Mathf.LerpAngle(gameObject.transform.eulerAngles.y, currentRobot.transform.eulerAngles.y, 0.1f), currentRobot.transform.eulerAngles.z);
                }
            }
        }
        else if (!lookingAt)
        {
            // One timed look at a time, however many frames SpecialLookat stays set.
            StartCoroutine(WaitTime());
        }
    }

    IEnumerator WaitTime()
    {
        lookingAt = true;
        // This acts on Camera.main rather than this transform. Afterwards the main camera's local
        // rotation is reset to a 45-degree pitch.
        Camera.main.transform.LookAt(door.transform, transform.up);
        yield return new WaitForSeconds(3);
        Camera.main.transform.localEulerAngles = new Vector3(45, 0, 0);
        SpecialLookat = false;
        lookingAt = false;
    }
}
