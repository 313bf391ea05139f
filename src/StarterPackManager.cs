using System.Collections.Generic;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The starter pack offer: shows the pack found in the PlayFab catalog.
/// </summary>
public class StarterPackManager : MonoBehaviour
{
    public Text label;

    public void GetStarterPack()
    {
        foreach (KeyValuePair<string, CatalogItem> item in HelperPlayFab.instance.playfabItems)
        {
            if (item.Key.Contains("starterpack1"))
            {
                label.text = item.Value.DisplayName;
            }
        }
    }
}
