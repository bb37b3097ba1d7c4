/*
 * Builds a dialog from the InfoWindows prefab in Resources and reports the choice to a target
 * object by method name. AddInfo shows either yes and no, or ok alone. Yes and No destroy the
 * dialog, then call yesMethod or closeMethod on the target through SendMessage.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The info dialog: a message with yes and no buttons, or a single ok button.</summary>
public class InfoWindowsCtrl : MonoBehaviour
{
    public Text messageText;
    public GameObject yesButton;
    public GameObject noButton;
    public GameObject okButton;

    private GameObject target;
    private string yesMethod;
    private string closeMethod;

    public static InfoWindowsCtrl AddInfo(GameObject target, string message, string yesMethod, bool onlyOk, string closeMethod)
    {
        InfoWindowsCtrl info = Instantiate(Resources.Load<InfoWindowsCtrl>("InfoWindows"));
        info.name = "InfoWindows";
        info.target = target;
        info.yesMethod = yesMethod;
        info.closeMethod = closeMethod;
        info.messageText.text = message;
        info.yesButton.SetActive(!onlyOk);
        info.noButton.SetActive(!onlyOk);
        info.okButton.SetActive(onlyOk);
        return info;
    }

    public void Yes()
    {
        // Destroy takes effect at frame end, so the fields are still read below; with a null
        // target or an empty name the button only closes the dialog.
        Destroy(gameObject);
        if (target != null && !string.IsNullOrEmpty(yesMethod))
        {
            target.SendMessage(yesMethod);
        }
    }

    public void No()
    {
        Destroy(gameObject);
        if (target != null && !string.IsNullOrEmpty(closeMethod))
        {
            target.SendMessage(closeMethod);
        }
    }
}
