/*
 * Animates a bystander who starts dancing at a random point in the dance clip. When WalkToTarget
 * is called, the bystander walks through a list of transforms, turning toward each point in turn.
 * Reaching the next-to-last point switches to an uphill walk, with an upward drift on the final
 * leg, and arriving at the last point deactivates the object.
 */
using UnityEngine;

public class DancePeople : MonoBehaviour {
    public string[] danceArray;
    // Use this for initialization
    void Start () {
        PlayDance();
    }

    void PlayDance() {
        // A random normalized start time between 0 and 0.9 desynchronizes several dancers playing
        // the same clip.
        GetComponent<Animator>().Play("dance", -1,Random.Range(0f,0.9f));
    }

    public Transform[] walkPoints;
    public int nowPoint = 0;
    public bool walkToTarget = false;
    public void WalkToTarget(Transform[] points) {
        walkPoints = points;
        walkToTarget = true;
        GetComponent<Animator>().CrossFade("IdleWalk", 0.1f);
        // If the person is on the positive x side of the last point's local frame, walking starts
        // at the second-to-last point; otherwise they are moved to the first point's x and z and
        // dropped onto whatever a downward ray hits.
        if (walkPoints[walkPoints.Length - 1].InverseTransformPoint(transform.position).x > 0) {
            nowPoint = walkPoints.Length - 2;
        } else {
            transform.position = new Vector3(walkPoints[0].position.x,transform.position.y,walkPoints[0].position.z);
            RaycastHit hit;
            if (Physics.Raycast(transform.position, -transform.up, out hit)) {
                transform.position = hit.point;
            }
        }
        
    }

    void SetSpeed() {
        GetComponent<Animator>().speed = 1;
    }

    // Update is called once per frame
    void Update () {
        if (walkToTarget) {

            Quaternion _lookRotation = this.transform.rotation;
            // Temporarily faces the target to read the yaw, then restores the old rotation and
            // turns toward that yaw by at most 300 degrees per second, keeping pitch and roll at
            // zero.
            this.transform.forward = walkPoints[nowPoint].position - this.transform.position;
            Vector3 _rotation = new Vector3(0f, this.transform.eulerAngles.y, 0f);
            this.transform.rotation = _lookRotation;
            this.transform.rotation = Quaternion.RotateTowards(this.transform.rotation, Quaternion.Euler(_rotation), 300 * Time.deltaTime);

            // Moves forward one unit per second in local space; on the last leg it also climbs 0.5
            // units per second.
            transform.Translate(0,0, 1 * Time.deltaTime);
            if (nowPoint == walkPoints.Length - 1) {
                transform.Translate(0, 0.5f* Time.deltaTime, 0 );
            }

            // Arrival is checked in the horizontal plane only, within a 0.3 unit radius, so height
            // differences don't block it.
            if (Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(walkPoints[nowPoint].position.x, walkPoints[nowPoint].position.z)) < 0.3f) {
                nowPoint++;
                if (nowPoint == walkPoints.Length-1) {
                    GetComponent<Animator>().CrossFade("UphillWalk", 0.5f);
                }

                // Arriving at the last point ends the walk and hides the object.
                if (nowPoint == walkPoints.Length) {
                    walkToTarget = false;
                    gameObject.SetActive(false);
                }
            }
        }
    }
}
