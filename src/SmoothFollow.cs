/*
 * Each late frame, moves the camera toward a place behind and above the target, set by the current
 * preset, and aims it at a point lookHeight above the target. Presets are kept by name: SetPreset
 * replaces any preset of the same name. ChangeCameraByName must pick a preset before the camera
 * moves at all, and with immediately set it snaps straight there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The follow camera: stands at the chosen preset's place behind the target.</summary>
public class SmoothFollow : MonoBehaviour
{
    [Serializable]
    public class CameraPreset
    {
        public string name;
        public float distance = 10;
        public float height = 5;
        public float lookHeight = 1;

        public CameraPreset(string name, float distance, float height)
        {
            this.name = name;
            this.distance = distance;
            this.height = height;
        }
    }

    public Transform target;
    public List<CameraPreset> presets = new List<CameraPreset>();
    public string nowCameraName;
    public float damping = 3;

    private CameraPreset now;

    public void GiveSingleTarget(Transform target)
    {
        this.target = target;
    }

    public void SetPreset(CameraPreset preset)
    {
        // Removing first keeps one preset per name, so ChangeCameraByName finds the newest one.
        presets.RemoveAll(p => p.name == preset.name);
        presets.Add(preset);
    }

    public void ChangeCameraByName(string cameraName, bool immediately)
    {
        CameraPreset preset = presets.Find(p => p.name == cameraName);
        if (preset == null)
        {
            Debug.LogError("No camera preset " + cameraName);
            return;
        }
        now = preset;
        nowCameraName = cameraName;
        if (immediately)
        {
            Follow(1);
        }
    }

    void LateUpdate()
    {
        // Lerps by deltaTime times damping: at 60 fps and damping 3 the camera closes 5% of the
        // remaining gap each frame.
        Follow(Time.deltaTime * damping);
    }

    void Follow(float t)
    {
        if (target == null || now == null)
        {
            return;
        }
        Vector3 wanted = target.position - target.forward * now.distance + Vector3.up * now.height;
        transform.position = Vector3.Lerp(transform.position, wanted, t);
        transform.rotation = Quaternion.LookRotation(target.position + Vector3.up * now.lookHeight - transform.position);
    }
}
