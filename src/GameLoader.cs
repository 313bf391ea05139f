using UnityEngine;

/// <summary>
/// The game's start: logs in to PlayFab, which loads the catalogs and the config, and requests the banner
/// unless the save is premium.
/// </summary>
public class GameLoader : MonoBehaviour
{
    public static GameLoader instance;
    public bool isConfigPlayFabLoaded = false;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        HelperPlayFab.instance.Initialize();
        if (HelperPlayerPrefs.GetInt("ppKeyIsPremium") != 1)
        {
            GameObject.Find("_sdk_admob").GetComponent<HelperAdMob>().RequestBanner();
        }
    }

    public bool CheckInternetConnection()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
}
