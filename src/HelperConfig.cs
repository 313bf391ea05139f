/*
 * Lets a button cycle through a list of configuration ids and shows the active one in upper case.
 * Start finds the current Constants.configId in the list. ChangeConfigClicked moves to the next id
 * and asks the PlayFab helper for the catalog and config. EndLoadConfig then refreshes the label
 * once GameLoader reports that the load has finished.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HelperConfig : MonoBehaviour 
{
	public string[] configIds;
	public Text labelButton;

	private int _currentIndexConfig;

	/// <summary>
	/// If Constants.configId is not in the list, the index keeps its default of 0, so the first
	/// entry is shown.
	/// </summary>
	void Start ()
	{
		// GET THE CURRENT CINFIG
		int i = 0;
		foreach (string config in configIds)
		{
			if (config == Constants.configId)
			{
				_currentIndexConfig = i;
				break;
			}
			++i;
		}

		// REFRESH THE UI
		labelButton.text = configIds[_currentIndexConfig].ToUpper();
	}

	public void ChangeConfigClicked ()
	{
		if (GameLoader.instance.isConfigPlayFabLoaded)
		{
			// Clearing the flag here makes further clicks do nothing until the new config has
			// loaded.
			GameLoader.instance.isConfigPlayFabLoaded = false;

			// CHANGE THE CURRENT CONFIG
			if (++_currentIndexConfig >= configIds.Length)
			{
				_currentIndexConfig = 0;
			}
			Constants.configId = configIds [_currentIndexConfig];

			// LOAD PLAYFAB CATALOG / CONFIG DATA
			HelperPlayFab helperPlayFab = GameObject.Find ("_sdk_playfab").GetComponent<HelperPlayFab> ();
			helperPlayFab.GetCatalogConfig ();
            StartCoroutine (EndLoadConfig ());
        }
    }

    IEnumerator EndLoadConfig()
    {
        while (!GameLoader.instance.isConfigPlayFabLoaded)
        {
            yield return new WaitForEndOfFrame();
        }
		labelButton.text = configIds[_currentIndexConfig].ToUpper();
    }
}
