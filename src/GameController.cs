using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the loaded config, and sets the quality level from the frame rate band that HelperFPS reports.
/// </summary>
public class GameController : MonoBehaviour, HelperFPS.IFpsListener
{
    public static Dictionary<string, string> config;

    void Awake()
    {
        HelperFPS.iFpsListener = this;
    }

    public void onLowFramerate()
    {
        SetQuality(0);
    }

    public void onMediumFramerate()
    {
        SetQuality(1);
    }

    public void onFullFramerate()
    {
        SetQuality(2);
    }

    private void SetQuality(int level)
    {
        if (QualitySettings.GetQualityLevel() != level)
        {
            QualitySettings.SetQualityLevel(level);
            Debug.Log("Quality level " + level);
        }
    }
}
