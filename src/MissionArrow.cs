/*
 * Turns this object each frame, after Update, to face the mission target; with no target it keeps
 * its last rotation.
 */
using UnityEngine;

/// <summary>Points at the mission target.</summary>
public class MissionArrow : MonoBehaviour
{
    public GameObject missionTarget;

    void LateUpdate()
    {
        if (missionTarget != null)
        {
            transform.rotation = Quaternion.LookRotation(missionTarget.transform.position - transform.position);
        }
    }
}
