using UnityEngine;

/// <summary>Whether the first purchase offer still stands: until the first purchase is made.</summary>
public class FirstPurchaseSingleton
{
    public static readonly FirstPurchaseSingleton instance = new FirstPurchaseSingleton();
    private const string purchasedKey = "FirstPurchaseMade";

    public bool CheckButtonState()
    {
        return PlayerPrefs.GetInt(purchasedKey, 0) == 0;
    }

    public void SetPurchased()
    {
        PlayerPrefs.SetInt(purchasedKey, 1);
    }
}
