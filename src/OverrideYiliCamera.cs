using UnityEngine;

/// <summary>A bus's own camera preset, written into the follow camera.</summary>
public class OverrideYiliCamera : MonoBehaviour
{
    public string cameraName = "Camera1";
    public float distance = 12;
    public float height = 6;

    public void OverrideTargetData(SmoothFollow follow)
    {
        follow.SetPreset(new SmoothFollow.CameraPreset(cameraName, distance, height));
    }
}
