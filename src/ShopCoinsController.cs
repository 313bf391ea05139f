using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopCoinsController : MonoBehaviour
{
    public static ShopCoinsController instance;
    public static StorePlatformManager billingManager;
    public GameObject prefab;
    public GameObject contentContainer;
    public Text title;
    private string[] productIdentifiers;
    public List<CoinsItemController> coinsControllerInstances;

    public CoinsItemController GetCoinsControllerInstance(int idPbg)
    {
        return coinsControllerInstances[idPbg];
    }

    void Start()
    {
        instance = this;
        GridLayoutGroup gridLayoutGroup = contentContainer.GetComponent<GridLayoutGroup>();

        // The multiplier uses the inspector's constraintCount, read before it is overwritten with
        // 3; for example, a count of 4 gives 0.25 even though 3 columns are then set.
        float multipler = 1.0f / gridLayoutGroup.constraintCount;
        float tileWidth;
        float tileHeight;

        if (Constants.isVertical)
        {
            gridLayoutGroup.constraintCount = 3;
            tileWidth = Screen.width * multipler;
            tileHeight = Screen.height * multipler;
        }
        else
        {
            gridLayoutGroup.constraintCount = 3;
            // In landscape, with a 1920-pixel screen and a multiplier of 1/3, the width is 1920 ×
            // 0.47 / 3 = 300.8 and the height is 240.64.
            tileWidth = Screen.width * 0.47f * multipler;
            tileHeight = tileWidth * 0.8f;
        }
        gridLayoutGroup.cellSize = new Vector2(tileWidth, tileHeight);

        int count = 0;
        // Tiles are added in Constants.purchases order, so list index matches purchase index.
        foreach (PurchaseData purchase in Constants.purchases)
        {
            GameObject _obj = Instantiate(prefab);
            _obj.transform.SetParent(contentContainer.transform);
            CoinsItemController iCont = _obj.GetComponent<CoinsItemController>();
            iCont.InitWithDatas(purchase);
            coinsControllerInstances.Add(iCont);
            // Only the first StoreItemsManager items.Count tiles get an itemId, set to their index
            // as text.
            if (count < StoreItemsManager.instance.items.Count)
            {
                iCont.itemId = count.ToString();
            }
            count++;
        }
        // Store items are initialized only when a connection is reported.
        if (GameLoader.instance.CheckInternetConnection())
        {
            StoreItemsManager.instance.ItemsInitialization();
        }        
    }

    void OnEnable()
    {
        // The title is refreshed on every enable.
        title.text = Localization.GetText("ui.shopCoinsTitle").ToUpper();
        HelperTune.OpenShop();
    }
}
