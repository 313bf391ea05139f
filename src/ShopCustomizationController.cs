/*
 * Maps a skin's catalog id to its index in Constants.customizations, and writes the catalog ids of
 * the skins saved as unlocked into the label.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The skins shop: shows the skins unlocked in the save.
/// </summary>
public class ShopCustomizationController : MonoBehaviour
{
    public Text label;

    public static int GetSkinIdByPlayFabId(string playfabId)
    {
        for (int i = 0; i < Constants.customizations.Length; i++)
        {
            if (Constants.customizations[i].playfabID == playfabId)
            {
                return i;
            }
        }
        // A catalog id that no skin has gives -1.
        return -1;
    }

    public void Refresh()
    {
        List<string> skins = new List<string>();
        // The save holds indexes joined by '#', so "0#2" shows "skin_red, skin_gold"; a piece that
        // is not a number, or is negative, is skipped, and an empty save gives an empty label.
        foreach (string id in HelperPlayerPrefs.GetString("ppKeyCustomizationsUnlocked").Split('#'))
        {
            int skinId;
            if (int.TryParse(id, out skinId) && skinId >= 0)
            {
                skins.Add(Constants.customizations[skinId].playfabID);
            }
        }
        label.text = string.Join(", ", skins);
    }
}
