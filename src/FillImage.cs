using UnityEngine;
using UnityEngine.UI;

/// <summary>A gauge: the fill of the image beside it.</summary>
public class FillImage : MonoBehaviour
{
    public void ChangeValue(float value)
    {
        GetComponent<Image>().fillAmount = Mathf.Clamp01(value);
    }
}
