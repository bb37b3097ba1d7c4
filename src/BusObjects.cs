using UnityEngine;

/// <summary>The bus's outside body and its inside (driver's view) objects.</summary>
public class BusObjects : MonoBehaviour
{
    public GameObject outsideBusObject;
    public GameObject insideBusObject;
}
