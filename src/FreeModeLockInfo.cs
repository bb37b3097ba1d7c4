/*
 * Sets up a free-mode lock display when the scene starts. Once free mode is unlocked, it hides the
 * freeModeObj objects and shows the tip only while ModeInfo reports the mode as newly playable.
 * Otherwise it hides the tip and writes the required and current star counts into the three Text
 * arrays.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeModeLockInfo : MonoBehaviour {

    public Text[] destStarNumber;
    public Text[] nowStarNumber;
    public Text[] nowAndDestStarNumber;
    public GameObject[] freeModeObj;

    public GameObject tip;

    public void Start()
    {
        // UnlockFreeMode can also save the unlock flag as a side effect when the star rule is met.
        if (ModeInfo.GetSington().UnlockFreeMode())
        {
            if (freeModeObj.Length > 0)
            {
                for (int i = 0; i < freeModeObj.Length; i++)
                {
                    freeModeObj[i].SetActive(false);
                }
            }


            if (ModeInfo.GetSington().ShowCanPlayFreeMode())
            {
                if (tip != null)
                {
                    tip.SetActive(true);
                }
            }
            else
            {
                if (tip != null)
                {
                    tip.SetActive(false);
                }
            }
        }
        else
        {
            if (tip != null)
            {
                tip.SetActive(false);
            }
            SetStarNumberShow();
        }
    }

    public void SetStarNumberShow()
    {
        // The threshold comes from Main's user data, and the current count is the star total over
        // levels 1 to 40.
        int needNumber = Main.Sington().GetUserData().FreeModeUnockStarNumber;
        int nowNumber = ModeInfo.GetSington().NowStarNumber();
        for (int i = 0; i < destStarNumber.Length; i++)
        {
            destStarNumber[i].text = needNumber.ToString();
        }

        for (int i = 0; i < nowStarNumber.Length; i++)
        {
            nowStarNumber[i].text = nowNumber.ToString();
        }

        for (int i = 0; i < nowAndDestStarNumber.Length; i++)
        {
            // For example, 12 stars earned of 30 needed shows "12/30".
            nowAndDestStarNumber[i].text = nowNumber + "/" + needNumber;
        }
    }
}
