using UnityEngine;

public enum UpdateCoinType
{
    shop,
    update
}

/// <summary>
/// Game-wide events: a change of the saved coins.
/// </summary>
public class EventManager
{
    public static void UpdateCoin(int amount, bool animate, UpdateCoinType type)
    {
        int coins = HelperPlayerPrefs.GetInt("ppKeyCoins") + amount;
        HelperPlayerPrefs.SetInt("ppKeyCoins", coins);
        Debug.Log("Coins " + amount + " (" + type + "): " + coins);
    }
}
