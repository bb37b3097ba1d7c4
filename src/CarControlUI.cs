using UnityEngine;

/// <summary>The driving controls: one set for each control type.</summary>
public class CarControlUI : MonoBehaviour
{
    public GameObject[] ctrls;

    public void ChangeCtrl(int type)
    {
        for (int i = 0; i < ctrls.Length; i++)
        {
            ctrls[i].SetActive(i == type);
        }
    }
}
