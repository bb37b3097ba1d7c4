using UnityEngine;

/// <summary>The X-mode level: its entry and the loader's reward for a delivered trailer.</summary>
public class XModeManager : MonoBehaviour
{
    public static XModeManager instance;
    public int loaderReward = 500;
    public Transform enterPosition;

    void Awake()
    {
        instance = this;
    }

    public void InitialEnterPosition()
    {
        Transform bus = CarParkGameRule.single.userCar.transform;
        bus.position = enterPosition.position;
        bus.rotation = enterPosition.rotation;
    }
}
