using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A coin pack's tile in the coin shop; itemId is the pack's store id.
/// </summary>
public class CoinsItemController : MonoBehaviour
{
    public string itemId;
    public Text label;

    public void InitWithDatas(PurchaseData purchase)
    {
        label.text = purchase.coins + " COINS";
    }
}
