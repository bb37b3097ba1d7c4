using DG.Tweening;
using UnityEngine;

public class FirstPurchaseCheckButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // the start is delayed, in order to not be overwritten by a later call to gameObject.SetActive(true)
        DOVirtual.DelayedCall(0.5f, () =>
        {
            CheckButtonState();
        });
    }

    /// <summary>
    /// Deactivating itself stops this object from being found again by CheckAllButtonState.
    /// </summary>
    public void CheckButtonState()
    {
        bool buttonShowState = false;
        buttonShowState = FirstPurchaseSingleton.instance.CheckButtonState();
        gameObject.SetActive(buttonShowState);
    }

    public static void CheckAllButtonState()
    {
        // FindObjectsOfType skips inactive objects, so buttons hidden earlier are not re-checked
        // here.
        FirstPurchaseCheckButton[] allButtons = FindObjectsOfType<FirstPurchaseCheckButton>();
        for (int i = 0; i < allButtons.Length; ++i)
        {
            allButtons[i].CheckButtonState();
        }
    }
}
