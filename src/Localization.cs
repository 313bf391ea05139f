using SimpleJSON;
using UnityEngine;

/// <summary>
/// The game's texts, read from Resources/Localization; a missing key gives the key itself.
/// </summary>
public class Localization
{
    private static JSONNode _texts;

    public static string GetText(string key)
    {
        if (_texts == null)
        {
            _texts = JSON.Parse(Resources.Load<TextAsset>("Localization").text);
        }
        JSONNode text = _texts[key];
        return text != null ? text.Value : key;
    }
}
