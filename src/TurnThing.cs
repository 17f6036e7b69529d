/*
 * Turns this object left, right or around on Q, D or S. It first rotates _pivotConducteur at once
 * by -90, 90 or 180 degrees, then slerps this transform from the rotation of from toward the
 * pivot's over about one second. The two flags block any new turn until the current one ends.
 */
using UnityEngine;

public class TurnThing : MonoBehaviour
{
    public Transform from;
    public bool unableturnLeft;
    public bool unableturnRight;
    public Transform _pivotConducteur;
    private float timeCount = 0.0f;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // A turn starts only when neither flag is set, so a press during a turn is ignored.
        if (Input.GetKeyDown(KeyCode.Q) && Time.timeScale == 1 && !unableturnRight && !unableturnLeft)
        {
            unableturnLeft = true;
            _pivotConducteur.transform.Rotate(new Vector3(0, -90, 0));

        }
        if (unableturnLeft == true)
        {
            // Clearing the other flag keeps both slerp blocks from running in the same frame.
            unableturnRight = false;
            transform.rotation = Quaternion.Slerp(from.rotation, _pivotConducteur.rotation, timeCount);
            // timeCount is the slerp fraction; at about 0.016 s per frame it reaches 1 after
            // roughly 60 frames.
            timeCount = timeCount + Time.deltaTime;

            // Resetting timeCount to 0 makes the next turn start its slerp from the beginning. The
            // last frame applied may use a fraction just under 1.
            if (timeCount >= 1)
            {
                unableturnLeft = false;
                timeCount = 0;
            }
        }
        if (Input.GetKeyDown(KeyCode.D) && Time.timeScale == 1 && !unableturnLeft && !unableturnRight)
        {
            unableturnRight = true;
            _pivotConducteur.transform.Rotate(new Vector3(0, 90, 0));

        }

        // S turns 180 degrees using the right-turn flag.
        if (Input.GetKeyDown(KeyCode.S) && Time.timeScale == 1 && !unableturnLeft && !unableturnRight)
        {
            unableturnRight = true;
            _pivotConducteur.transform.Rotate(new Vector3(0, 180, 0));

        }
        if (unableturnRight == true)
        {
            unableturnLeft = false;
            transform.rotation = Quaternion.Slerp(from.rotation, _pivotConducteur.transform.rotation, timeCount);
            timeCount = timeCount + Time.deltaTime;

            if (timeCount >= 1)
            {
                unableturnRight = false;
                timeCount = 0;
            }
        }
    }
}
