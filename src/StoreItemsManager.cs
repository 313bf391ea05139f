/*
 * Asks HelperPlayFab for the shop. InitStore then gives the store ids of the first count packs to
 * the coin tiles that ShopCoinsController returns for their idPbg, and hides the loader one frame
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the store's coin packs and hands their store ids to the coin shop's tiles.
/// </summary>
public class StoreItemsManager : MonoBehaviour
{
    public static StoreItemsManager instance;
    public GameObject loader;
    public List<Pack> items;

    public class Pack
    {
        public int idPbg;
        public string idStore;
        public string name;
        public int promo;
        public bool isBestOffer;
        public bool isBestBuy;
    }

    void Awake()
    {
        instance = this;
    }

    public void ItemsInitialization()
    {
        HelperPlayFab.instance.GetShop();
    }

    public void InitStore(int count)
    {
        // count must not exceed items.Count, and every idPbg must give a tile from
        // ShopCoinsController.
        for (int i = 0; i < count; i++)
        {
            ShopCoinsController.instance.GetCoinsControllerInstance(items[i].idPbg).itemId = items[i].idStore;
        }
        StartCoroutine(UnactiveLoader());
    }

    public IEnumerator UnactiveLoader()
    {
        yield return null;
        loader.SetActive(false);
    }
}
