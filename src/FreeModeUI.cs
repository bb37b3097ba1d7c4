/*
 * Chooses which UI groups to deactivate and which OilMap tween call to make, based on the mode
 * flags in ModeInfo.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeModeUI : MonoBehaviour {
    public GameObject[] freeModeUI;
    public GameObject[] nomalModeUI;
    public GameObject[] xModeUI;

    private void Awake()
    {
        SetModeUI();
    }

    private void Start()
    {
        SetStation();
    }

    public void SetModeUI()
    {
        // In free mode the freeModeUI objects are turned off, in X mode the xModeUI objects, and
        // in neither mode the nomalModeUI objects; if both flags are set, both of the first two
        // groups are turned off.
        if (ModeInfo.GetSington().IsInFreeMode())
        {
            for (int i = 0; i < freeModeUI.Length; i++)
            {
                freeModeUI[i].SetActive(false);
            }
        }

        if(ModeInfo.GetSington().IsInXMode())
        {
            for (int i = 0; i < xModeUI.Length; i++)
            {
                xModeUI[i].SetActive(false);
            }
        }

        if (!ModeInfo.GetSington().IsInFreeMode() && !ModeInfo.GetSington().IsInXMode())
        {
            for (int i = 0; i < nomalModeUI.Length; i++)
            {
                nomalModeUI[i].SetActive(false);
            }
        }

    }

    public void SetStation()
    {
       
        
        // X mode counts as not free here, so it gets SetTweenShow just like normal mode.
        if (!ModeInfo.GetSington().IsInFreeMode())
        {
            UITween.SetTweenShow("OilMap");
        }
        else
        {
            UITween.SetTweenTarget("OilMap");
        }
    }
}
