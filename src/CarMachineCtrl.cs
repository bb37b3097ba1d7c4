using UnityEngine;
using UnityEngine.UI;

/// <summary>The bus's dashboard: its clock, time gauge and 3D minimap.</summary>
public class CarMachineCtrl : MonoBehaviour
{
    public FillImage imageStart;
    public Text textStart;
    public MiniMap mini3Dmap;
}
