using DG.Tweening;
using UnityEngine;

/// <summary>The reward pop-up: shown, then hidden after animTime.</summary>
public class GetRewardAnim : MonoBehaviour
{
    public float animTime = 1;

    public void PlayAnim()
    {
        gameObject.SetActive(true);
        DOVirtual.DelayedCall(animTime, () =>
        {
            if (this != null)
            {
                gameObject.SetActive(false);
            }
        });
    }
}
