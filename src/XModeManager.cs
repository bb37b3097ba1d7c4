using UnityEngine;

/// <summary>The X-mode level: its entry, the factory the trailer goes to and the loader's reward for it.</summary>
public class XModeManager : MonoBehaviour
{
    public static XModeManager instance;
    public int loaderReward = 500;
    public Transform enterPosition;
    public Transform factory;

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

    /// <summary>The delivery result: the factory, its distance from the entry and the reward, paid when closed.</summary>
    public void ShowUnloadResult()
    {
        int distance = Mathf.RoundToInt(Vector3.Distance(enterPosition.position, factory.position));
        CarParkGameRule.single.uiCtrl.ShowXModeResult(factory.name, distance, loaderReward, CarParkGameRule.single.GetXModeReward);
    }
}
