/*
 * Connects the game to PlayFab: it logs the device in, syncs saved progress and the coin balance,
 * loads the item catalogs and remote config, and grants what purchases unlock. Initialize sets the
 * title and logs in; on success the login callback sends the user-data, currency,
 * customization-catalog and config requests. On failure it falls back to the default config. The
 * catalog request fills playfabItems, which later drives shop display, coin credits for bundles
 * and restores. Unlocks and flags are written through HelperPlayerPrefs, and GameController.config
 * receives the remote or default configuration.
 */
using System.Collections.Generic;
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using SimpleJSON;
using UnityEngine.UI;
using System;

public class HelperPlayFab : MonoBehaviour {
   
    /// <summary>
    /// Title id copied into PlayFabSettings by Initialize before the login request is built.
    /// </summary>
    public string titleID;
    /// <summary>
    /// PlayFab id from the last successful login; GetUserData sends it, so it must be set first.
    /// </summary>
    private string _clientPlayFabID;
    /// <summary>
    /// Set only in the login success callback; AddVirtualCurrency, SubtractVirtualCurrency and
    /// AddInventoryItem send nothing while it is false.
    /// </summary>
    private bool _isLogin = false;

    /// <summary>
    /// Static handle assigned in Awake; if several instances exist, the last one to wake replaces
    /// it.
    /// </summary>
    public static HelperPlayFab instance;
    /// <summary>
    /// Customization catalog keyed by ItemId, filled by GetCatalogCustomization; purchase, shop and
    /// restore code look items up here, so it is empty until that callback has run.
    /// </summary>
    public Dictionary<string, CatalogItem> playfabItems;
    /// <summary>
    /// Asked for its starter pack once the customization catalog has loaded.
    /// </summary>
    public StarterPackManager starterPackInstance;

    /// <summary>
    /// The getter returns a constant true and does not read _isLogin, which the currency and
    /// inventory methods test directly.
    /// </summary>
    public bool IsLogin
    {
        get { return true; }
    }

    void Awake()
    {
        // The dictionary is created here, not at field declaration, so it exists before Initialize
        // can trigger the catalog callback that adds to it.
        instance = this;
        playfabItems = new Dictionary<string, CatalogItem>();
    }

    // Init Playfab settings
    public void Initialize()
    {
        PlayFabSettings.TitleId = titleID;
        // Login receives the same title id as the request's TitleId.
        Login(titleID);
    }

    // Login with device ID
    void Login(string titleId)
    {
        // The device identifier is the custom id and CreateAccount is true, so the first launch on
        // a device creates an account and later launches reuse it.
        var request = new LoginWithCustomIDRequest
        {
            TitleId = titleId,
            CreateAccount = true,
            CustomId = SystemInfo.deviceUniqueIdentifier
        };

        // Send Login request
        PlayFabClientAPI.LoginWithCustomID(request, (result) => {
            // Stored before GetUserData below, which puts this id in its request.
            _clientPlayFabID = result.PlayFabId;
            _isLogin = true;
            Debug.Log("Got PlayFabID: " + _clientPlayFabID);
            if (result.NewlyCreated)
            {
                Debug.Log("(new account)");
            }
            else
            {
                Debug.Log("(existing account)");
            }

            // The four requests are sent one after another without waiting for any callback, so
            // their results can arrive in any order.
            GetUserData();
            // NewlyCreated decides the sync direction: a new account takes the server balance, an
            // existing one pushes the local balance to the server.
            CheckPlayfabVirtualCurrency("CO", result.NewlyCreated);
            GetCatalogCustomization();
            GetCatalogConfig();
        }, (error) =>
        {
            // The loader flag is raised even on failure, so startup is not held up when PlayFab
            // cannot be reached.
            GameLoader.instance.isConfigPlayFabLoaded = true;
            Debug.Log("Error logging in player with custom ID : ");
            Debug.Log(error.ErrorMessage);
            StartCoroutine(StoreItemsManager.instance.UnactiveLoader());
            // No catalog or user data is loaded on this path; only the bundled default config is
            // used.
            LoadDefaultConfig();
        });
    }

    /// <summary>
    /// Check item from hard-patch to make real purchase with playfab
    /// </summary>
    /// <param name="itemId"></param>
    public void StartPlayFabPurchaseHack(string itemId, string storeName = "TanooStore")
    {
        // Keys are unique, so at most one entry matches itemId; for that entry the granted coins
        // come from its bundle's "CO" amount.
        foreach (KeyValuePair<string, CatalogItem> item in playfabItems)
        {
            if (itemId == item.Key)
            {
                // Si c'est un starter pack
                if (itemId.Contains("starterpack1"))
                {
                    ActiveSkinVisibility();
                    UnactiveAdvertising();
                    // Reading the "CO" entry throws if the bundle has no such currency, and
                    // nothing after it in this branch runs then.
                    EventManager.UpdateCoin((int)item.Value.Bundle.BundledVirtualCurrencies["CO"], false, UpdateCoinType.shop);
                    // Every customization whose unlock type is pack is unlocked, whatever the
                    // bundle itself lists.
                    foreach (CustomizationData custo in Constants.customizations)
                    {
                        if (custo.unlockData.type == UnlockCustoType.pack)
                        {
                            UnlockSkin(custo.playfabID);
                        }
                    }

                    // Find returns only active objects, and the refresh runs only when the panel
                    // is open, so an open panel shows the new unlocks without being reopened.
                    GameObject customizationPanel = GameObject.Find("shop_panel_customization");
                    if (customizationPanel != null && customizationPanel.activeInHierarchy == true)
                    {
                        ShopCustomizationController customizationController = customizationPanel.GetComponent<ShopCustomizationController>();
                        customizationController.Refresh();
                    }
                }
                else if(itemId != "com.privavel.tanoo.coinsdoublerfull") // on ne veut pas recréditer pour le double sauf si c'est la version complète
                {
                    Debug.Log(">>" + (int)item.Value.Bundle.BundledVirtualCurrencies["CO"] + "<<");
                    EventManager.UpdateCoin((int)item.Value.Bundle.BundledVirtualCurrencies["CO"], false, UpdateCoinType.shop);
                }
            }
        }    
    }

    /// <summary>
    /// Validate purchase google or apple
    /// </summary>
    /// <param name="receipt"></param>
    /// <param name="signature"></param>
    public void ValidatePurchase(string receipt, string signature, string currencyCode, int price, string itemId, string itemType, string storeName = "TanooStore")
    {
        // Signature and receipt go to PlayFab for checking; coins and unlocks are granted only in
        // the success callback.
        ValidateGooglePlayPurchaseRequest request = new ValidateGooglePlayPurchaseRequest {
            ReceiptJson = receipt,
            Signature = signature
        };     

        PlayFabClientAPI.ValidateGooglePlayPurchase(request, (result) =>
        {
            // Tracking events are sent first, then the catalog-based grant in
            // StartPlayFabPurchaseHack.
            HelperGameAnalytics.NewBusinessEvent(currencyCode, price, itemType, itemId, "store", receipt, signature);
            Singleton<HelperFacebookTracking>.Instance.LogPurchase(price, currencyCode, itemId);
            HelperTune.CompletePurchaseEvent(price, currencyCode, itemId, receipt, signature);

            StartPlayFabPurchaseHack(itemId, storeName);
        }, (error) =>
        {
            // On failure nothing is granted and nothing is tracked.
            Debug.Log("ValidateGoogleReceipt failed " + error);
        });
    }

    /// <summary>
    /// Start playfab purchase normal with virtual currency
    /// </summary>
    /// <param name="itemId"></param>
    public void StartPlayFabPurchase(string itemId, string storeName = "TanooStore")
    {
        Debug.Log("Start playfab purchase " + itemId);

        // One unit of a single item is requested from the given store in the "Customizations"
        // catalog.
        ItemPurchaseRequest addI = new ItemPurchaseRequest
        {
            ItemId = itemId,
            Quantity = 1,
        };

        List<ItemPurchaseRequest> items = new List<ItemPurchaseRequest>();
        items.Add(addI);

        StartPurchaseRequest request = new StartPurchaseRequest
        {
            CatalogVersion = "Customizations",
            StoreId = storeName,
            Items = items
        };
      PlayFabClientAPI.StartPurchase(request, (result) =>
        {
            Debug.Log("result.cust " + result.CustomData + " *** " + result.OrderId);
            // ConfirmPurchase needs the OrderId that StartPurchase returns, so the confirm step
            // can only be sent from this callback.
            ConfirmPlayFabPurchase(result.OrderId);

        }, (error) =>
        {
            Debug.Log("Real purchase add failed " + error + " " + error.ErrorMessage + " " + error.ErrorDetails + " ");
        });       
    }

    /// <summary>
    /// Confirm purchase from playfab server and so unlock items purchased
    /// </summary>
    /// <param name="orderId"></param>
    public void ConfirmPlayFabPurchase(string orderId)
    {
        ConfirmPurchaseRequest request = new ConfirmPurchaseRequest();
        request.OrderId = orderId;

        PlayFabClientAPI.ConfirmPurchase(request, (confirmResult) => {
            // Each purchased item instance is checked on its own, so one order can both turn off
            // ads and unlock skins.
            foreach(ItemInstance result in confirmResult.Items)
            {
                if (result.ItemId == "StopPub")
                {
                    UnactiveAdvertising();
                }
                if (result.ItemId == "SkinVisibility")
                {
                    ActiveSkinVisibility();
                }


                // Only bundle items unlock their contents and credit coins; the credit uses the
                // bundle's "CO" amount from playfabItems, so the customization catalog must
                // already be loaded.
                if (result.BundleContents != null)
                {
                    foreach (string content in result.BundleContents)
                    {
                        UnlockSkin(content);
                    }

                    foreach (KeyValuePair<string, CatalogItem> item in playfabItems)
                    {
                        if (result.ItemId == item.Key)
                        {
                            EventManager.UpdateCoin((int)item.Value.Bundle.BundledVirtualCurrencies["CO"], false, UpdateCoinType.shop);
                        }
                    }
                    
                }
            }
        }, (confirmError) => {
            Debug.Log("confirm fail " + confirmError.ErrorMessage);
        });
    }

    /// <summary>
    /// Unlock playfab item/skin
    /// </summary>
    /// <param name="playfabId"></param>
    void UnlockSkin(string playfabId)
    {
        // The id is appended with a "#" separator: a stored "#3" with skin id 7 becomes "#3#7",
        // and an empty value becomes "#7". Ids already present are appended again.
        int skinId = ShopCustomizationController.GetSkinIdByPlayFabId(playfabId);
        string ids = HelperPlayerPrefs.GetString("ppKeyCustomizationsUnlocked");
        ids = ids + "#" + skinId;
        HelperPlayerPrefs.SetString("ppKeyCustomizationsUnlocked", ids);        
    }

    void UnactiveAdvertising()
    {
        // The premium flag is written before the banner lookup, so it is kept even if the next
        // lines fail; Find returns null if no active "_sdk_admob" object exists, and GetComponent
        // would then throw.
        HelperPlayerPrefs.SetInt("ppKeyIsPremium", 1);
        HelperAdMob helperAdMob = GameObject.Find("_sdk_admob").GetComponent<HelperAdMob>();
        helperAdMob.DisplayBanner(false);
    }

    void ActiveSkinVisibility()
    {
        // Stored as a flag of 1, which is read elsewhere.
        HelperPlayerPrefs.SetInt("ppKeySkinVisibility", 1);
    }

    /// <summary>
    /// Sync user data for playfab server
    /// </summary>
    public void SetUserData()
    {
        // Data a envoyer
        var request = new UpdateUserDataRequest
        {
            Data = new Dictionary<string, string>()   {
                { "ppKeyBestScore" + HelperPlayerPrefs.GetInt("ppKeyCurrentGameModeId"), HelperPlayerPrefs.GetInt("ppKeyBestScore" + HelperPlayerPrefs.GetInt("ppKeyCurrentGameModeId")).ToString() },
                { "ppKeyGamesPlayed" + HelperPlayerPrefs.GetInt("ppKeyCurrentGameModeId"), HelperPlayerPrefs.GetInt("ppKeyGamesPlayed" + HelperPlayerPrefs.GetInt("ppKeyCurrentGameModeId")).ToString() },
                { "ppKeyBestRound" + HelperPlayerPrefs.GetInt("ppKeyCurrentGameModeId"), HelperPlayerPrefs.GetInt("ppKeyBestRound" + HelperPlayerPrefs.GetInt("ppKeyCurrentGameModeId")).ToString() },
                { "ppKeyUpgradesValues", HelperPlayerPrefs.GetString("ppKeyUpgradesValues") },
                { "ppKeyCustomizationsUnlocked", HelperPlayerPrefs.GetString("ppKeyCustomizationsUnlocked") },
                { "ppKeyMissionsGroup", HelperPlayerPrefs.GetInt("ppKeyMissionsGroup").ToString() },
                { "ppKeyMissionsValues", HelperPlayerPrefs.GetString("ppKeyMissionsValues") },
                { "ppKeyCoins", HelperPlayerPrefs.GetInt("ppKeyCoins").ToString() }
            }
        };

        // Send update data
        PlayFabClientAPI.UpdateUserData(request, (result) =>
        {
            // The success callback only logs.
            Debug.Log("Successfully updated user data");
        }, (error) =>
        {
            Debug.Log("Got error setting user data");
            Debug.Log(error.ErrorDetails);
        });
    }
    /// <summary>
    ///  Get user data from playfab server and put it into local user data
    /// </summary>
    void GetUserData()
    {
        // Keys is null, so the request does not limit which keys come back.
        var request = new GetUserDataRequest()
        {
            PlayFabId = _clientPlayFabID,
            Keys = null
        };

        // Send user request
        PlayFabClientAPI.GetUserData(request, (result) =>
        {
            // An empty or missing result leaves local data untouched.
            if (result.Data == null || result.Data.Count == 0)
            {
                Debug.Log("No user data available");
            }
            else
            {
                // For every result data get
                foreach (var item in result.Data)
                {
                    // Local data wins: a server key is copied only when PlayerPrefs has no such
                    // key, so values already on this device are never overwritten.
                    if (!PlayerPrefs.HasKey(item.Key))
                    {
                        int value;
                        // Values that parse as Int32 are stored as ints and all others as strings:
                        // "42" becomes the int 42, "#3#7" stays a string.
                        if (Int32.TryParse(item.Value.Value, out value))
                        {
                            HelperPlayerPrefs.SetInt(item.Key, value);
                        }
                        else
                        {
                            HelperPlayerPrefs.SetString(item.Key, item.Value.Value);
                        }
                    }
                }
            }
        }, (error) =>
        {
            Debug.Log("Got error retrieving user data : ");
            Debug.Log(error.ErrorMessage);
        });
    }
    /// <summary>
    /// Check virtual currency, compare DB and PlayFab
    /// </summary>
    /// <param name="code"></param>
    void CheckPlayfabVirtualCurrency(string code, bool isNewAccount = false)
    {
            // All optional sections are off; only the virtual currency balance read in the
            // callback is needed.
            var request = new GetUserCombinedInfoRequest()
            {
                GetReadOnlyData = false,
                GetAccountInfo = false,
                GetInventory = false,
                GetUserData = false
            };

            PlayFabClientAPI.GetUserCombinedInfo(request, (result) =>
            {
                if (isNewAccount)
                {
                    // A new account takes the server balance as the local coin count through an
                    // update-type coin event.
                    EventManager.UpdateCoin(result.VirtualCurrency[code], false, UpdateCoinType.update);
                }
                else
                {
                    int currentCO = HelperPlayerPrefs.GetInt("ppKeyCoins", 0);
                    // The difference is local minus server: local 120 and server 100 gives 20, so
                    // 20 is added on the server; local 80 gives -20, so 20 is subtracted; equal
                    // balances send nothing.
                    int sumCO = currentCO - result.VirtualCurrency[code];
                    if (sumCO > 0)
                    {
                        AddVirtualCurrency(sumCO, code);
                    }
                    else if (sumCO < 0)
                    {
                        SubtractVirtualCurrency(Math.Abs(sumCO), code);
                    }
                }
            }, (error) =>
            {
                // On failure the two balances are left as they are.
                Debug.Log("CheckPlayfabVirtualCurrency failed : " + error.ErrorMessage);
            });             
    }

    /// <summary>
    /// Get playfab Shop, call StoreItemsManager InitStore
    /// </summary>
    public void GetShop()
    {
        Debug.Log(">>>> Playfab get shop " +  StoreItemsManager.instance.items.Count);
        PlayFabClientAPI.GetStoreItems(new GetStoreItemsRequest() { CatalogVersion = "Customizations", StoreId = "TanooStore" }
            , (result) =>
            {
                int i = 0;
                // The list is cleared first so that i, counting from 0, stays equal to each new
                // entry's index in the list.
                StoreItemsManager.instance.items.Clear();
                foreach (StoreItem item in result.Store)
                {

                    StoreItemsManager.instance.items.Add(new StoreItemsManager.Pack());
                    StoreItemsManager.instance.items[i].idPbg = i;
                    StoreItemsManager.instance.items[i].idStore = item.ItemId;

                    // The display name and custom data come from playfabItems, so they are filled
                    // only if the customization catalog has already loaded; otherwise the entry
                    // keeps only its ids.
                    if (playfabItems.ContainsKey(item.ItemId))
                    {
                        StoreItemsManager.instance.items[i].name = playfabItems[item.ItemId].DisplayName;
                    }
                    if (playfabItems.ContainsKey(item.ItemId) && playfabItems[item.ItemId].CustomData != null)
                    {
                        // Custom data is parsed as JSON; int.Parse and bool.Parse throw if
                        // "promo", "bestOffer" or "bestBuy" hold text that doesn't parse, which
                        // ends the loop before InitStore.
                        JSONNode customDataJson = JSON.Parse(playfabItems[item.ItemId].CustomData);
                        if (customDataJson["promo"] != null)
                        {
                            StoreItemsManager.instance.items[i].promo = int.Parse(customDataJson["promo"]);
                        }
                        if (customDataJson["bestOffer"] != null)
                        {
                            StoreItemsManager.instance.items[i].isBestOffer = bool.Parse(customDataJson["bestOffer"]);
                        }
                        if (customDataJson["bestBuy"] != null)
                        {
                            StoreItemsManager.instance.items[i].isBestBuy = bool.Parse(customDataJson["bestBuy"]);
                        }
                    }


                    i++;
                }
                Debug.Log(">>>>> Playfab SUCESS shop " + result.Store.Count + " list : "  + StoreItemsManager.instance.items.Count);
                // InitStore is called with the number of store entries just added.
                StoreItemsManager.instance.InitStore(result.Store.Count);
            }, (error) =>
            {
                Debug.Log("Got error retrieving shop " + error.ErrorMessage);
                // On error the loader is hidden and the store list stays as it was.
                StartCoroutine(StoreItemsManager.instance.UnactiveLoader());
            });
    }
    /// <summary>
    /// Get Catalog Customizations List
    /// </summary>
    public void GetCatalogCustomization()
    {
            PlayFabClientAPI.GetCatalogItems(new GetCatalogItemsRequest() { CatalogVersion = "Customizations" }
                , (result) =>
                {
                    if (result.Catalog != null)
                    {
                        foreach (CatalogItem item in result.Catalog)
                        {
                            // Add throws if an ItemId is already present, so a second successful
                            // call over the same catalog would stop at its first item.
                            playfabItems.Add(item.ItemId, item);

                            // Get prices of customizations unlocked with coins
                            for (int index = 0; index < Constants.customizations.Length; index++)
                            {
                                CustomizationData custo = Constants.customizations[index];
                                if (custo.playfabID == item.ItemId)
                                {
                                // Get prices for id fram playfab
                                Constants.customizations[index].unlockData.value = (int)item.VirtualCurrencyPrices["CO"];
                                }
                            }
                        }

                    // The starter pack is fetched only after every catalog item has been stored.
                    starterPackInstance.GetStarterPack();
                    }
                    else
                    {
                        Debug.Log("No catalog availableee");
                    }
                }, (error) =>
                {
                    Debug.Log("Got error retrieving catalog custo");
                    StartCoroutine(StoreItemsManager.instance.UnactiveLoader());
                    Debug.Log(error.ErrorMessage);
                });          
    }

    /// <summary>
    /// Get Catalog Config List
    /// </summary>
    public void GetCatalogConfig()
    {
            GetCatalogItemsRequest request = new GetCatalogItemsRequest();
            request.CatalogVersion = "Config";
            PlayFabClientAPI.GetCatalogItems(request, (result) =>
            {
                if (result.Catalog != null)
                {
                    // Counts catalog items whose ItemId contains Constants.configId; their JSON
                    // custom data is merged key by key, and a later item overwrites an earlier
                    // item's value for the same key.
                    int nbConfigDone = 0;
                    foreach (CatalogItem item in result.Catalog)
                    {
                        if (item.ItemId.Contains(Constants.configId))
                        {

                            Debug.Log("CONFIG " + item.ItemId + " LOADED >> " + item.CustomData);
                            // Created only if absent, so values already in the dictionary stay
                            // unless a loaded item sets the same key.
                            if (GameController.config == null)
                            {
                                GameController.config = new Dictionary<string, string>();
                            }
                            JSONNode customDataJson = JSON.Parse(item.CustomData);
                            foreach (KeyValuePair<string, JSONNode> result1 in customDataJson.AsObject)
                            {
                                GameController.config[result1.Key] = result1.Value.Value;
                            }
                            nbConfigDone++;
                        }
                    }
                   
                    // Unless exactly three items matched, LoadDefaultConfig replaces the whole
                    // dictionary, discarding what was merged above.
                    if(nbConfigDone != 3)
                    {
                        Debug.LogWarning("Error loading config '" + Constants.configId + "', numConf=" + nbConfigDone + " !");
                        LoadDefaultConfig();
                    }
                    // The flag is raised on every path of this method, success and error alike, so
                    // the loader never waits forever on config.
                    GameLoader.instance.isConfigPlayFabLoaded = true;
                }
                else
                {
                    Debug.Log("No catalog available");
                    LoadDefaultConfig();
                    GameLoader.instance.isConfigPlayFabLoaded = true;
                }
            }, (error) =>
            {
                GameLoader.instance.isConfigPlayFabLoaded = true;
                Debug.Log("Got error retrieving catalog config");
                Debug.Log(error.ErrorMessage);
                LoadDefaultConfig();
            });            
    }    

    // Build the request object and access the API
    public void ClientGetTitleData()
    {
        // The title data is only logged; nothing is stored.
        var request = new GetTitleDataRequest();
        PlayFabClientAPI.GetTitleData(request, (result) =>
        {
            foreach (var eachKeyValue in result.Data)
            {
                Debug.Log(eachKeyValue.Key + ": " + eachKeyValue.Value);
            }
        }, (error) =>
        {
            Debug.Log("Got error getting titleData:");
            Debug.Log(error.ErrorMessage);
        });
    }


    /// <summary>
    /// Restore purchases in case of removed application
    /// </summary>
    /// <param name="productId"></param>
    public void RestorePack(string productId)
    {        
            // The placeholder is replaced by the matching catalog entry; if no key matches,
            // nothing is granted.
            CatalogItem item_catalog = new CatalogItem();
            foreach (KeyValuePair<string, CatalogItem> item in playfabItems)
            {
                if (productId == item.Key)
                {
                    item_catalog = item.Value;

                    // Every bundled item id is passed to UnlockSkin, including "StopPub" and
                    // "SkinVisibility" after their flags are set, and each one is appended to the
                    // unlocked list.
                    foreach(string itemId in item_catalog.Bundle.BundledItems)
                    {
                        if (itemId == "StopPub")
                        {
                            UnactiveAdvertising();
                        }
                        if (itemId == "SkinVisibility")
                        {
                            ActiveSkinVisibility();
                        }
                        UnlockSkin(itemId);                           
                    }

                    // The bundle's coins are credited again on each restore, after all its items
                    // are processed.
                    EventManager.UpdateCoin((int)item_catalog.Bundle.BundledVirtualCurrencies["CO"], false, UpdateCoinType.shop);
                }
            }         
    }

    /// <summary>
    /// Add virtual currency to playfab and update local virtual currency
    /// </summary>
    /// <param name="amount"></param>
    /// <param name="virtualCurrency"></param>
    public void AddVirtualCurrency(int amount, string virtualCurrency = "CO")
    {
            // The request goes out only after the login callback has set _isLogin; before that the
            // call does nothing.
            if (_isLogin)
            {
                AddUserVirtualCurrencyRequest request = new AddUserVirtualCurrencyRequest
                {
                    VirtualCurrency = virtualCurrency,
                    Amount = amount
                };

                // The success callback is empty.
                PlayFabClientAPI.AddUserVirtualCurrency(request, (result) => {

                }, (error) =>
                {
                    Debug.Log("AddVirtualCurrency" + error.ErrorMessage);
                });
            }        
    }
    /// <summary>
    /// Substract virtual currency to playfab and update local virtual currency
    /// </summary>
    /// <param name="amount"></param>
    /// <param name="virtualCurrency"></param>
    public void SubtractVirtualCurrency(int amount, string virtualCurrency = "CO")
    {
            // As for adding, nothing is sent before login has succeeded.
            if (_isLogin)
            {
                SubtractUserVirtualCurrencyRequest request = new SubtractUserVirtualCurrencyRequest
                {
                    VirtualCurrency = virtualCurrency,
                    Amount = amount
                };

                PlayFabClientAPI.SubtractUserVirtualCurrency(request, (result) =>
                {

                }, (error) =>
                {
                    Debug.Log("SubtractVirtualCurrency" + error.ErrorMessage);
                });
            }        
    }

    /// <summary>
    /// Add inventory item
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="cost"></param>
    public void AddInventoryItem(string itemId, int cost)
    {
            if (_isLogin)
            {
                // Buys the item with "CO" from the "Customizations" catalog, so the server's
                // inventory and coin balance change; cost is sent as the price.
                var request = new PurchaseItemRequest
                {
                    ItemId = itemId,
                    VirtualCurrency = "CO",
                    Price = cost,
                    CatalogVersion = "Customizations",
                };

                // The success callback is empty; errors are only logged.
                PlayFabClientAPI.PurchaseItem(request, (result) => {


                }, (error) =>
                {
                    Debug.Log("AddInventoryItem " + error.ErrorMessage);
                });
            }      
    }

    /// <summary>
    /// Load default configuration if playfab is not available
    /// </summary>
    public void LoadDefaultConfig()
    {
            // Creating a new dictionary discards any config already loaded from PlayFab.
            GameController.config = new Dictionary<string, string>();

            // Reads the bundled configs/DefaultConfig text asset; if the asset is missing,
            // jsonAsset is null and reading text throws.
            TextAsset jsonAsset = Resources.Load<TextAsset>("configs/DefaultConfig");
            JSONNode configDefaultJson = JSON.Parse(jsonAsset.text);
            foreach (KeyValuePair<string, JSONNode> result1 in configDefaultJson.AsObject)
            {
                // Add throws on a key already present, so each key may be added only once into the
                // new dictionary.
                GameController.config.Add(result1.Key, result1.Value.Value);
            }    
    }
}
