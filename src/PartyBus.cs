using UnityEngine;

/// <summary>The bus and the body (trailer) connected to it, if any.</summary>
public class PartyBus : MonoBehaviour
{
    public GameObject nowConnetBody;
}
