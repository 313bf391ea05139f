// Stand-in for the PlayFab client SDK's models: the requests and results that the game sends and reads,
// with only the members that it uses.
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
    public class LoginWithCustomIDRequest { public string TitleId; public bool? CreateAccount; public string CustomId; }
    public class LoginResult { public string PlayFabId; public bool NewlyCreated; }
    public class GetUserCombinedInfoRequest { public bool GetReadOnlyData, GetAccountInfo, GetInventory, GetUserData; }
    public class GetUserCombinedInfoResult { public Dictionary<string, int> VirtualCurrency; }
    public class GetCatalogItemsRequest { public string CatalogVersion; }
    public class GetCatalogItemsResult { public List<CatalogItem> Catalog; }
    public class CatalogItem { public string ItemId, DisplayName, CustomData; public Dictionary<string, uint> VirtualCurrencyPrices; public CatalogItemBundleInfo Bundle; }
    public class CatalogItemBundleInfo { public List<string> BundledItems; public Dictionary<string, uint> BundledVirtualCurrencies; }
    public class GetStoreItemsRequest { public string CatalogVersion, StoreId; }
    public class GetStoreItemsResult { public List<StoreItem> Store; }
    public class StoreItem { public string ItemId; }
    public class GetTitleDataRequest { }
    public class GetTitleDataResult { public Dictionary<string, string> Data; }
    public class UpdateUserDataRequest { public Dictionary<string, string> Data; }
    public class UpdateUserDataResult { }
    public class GetUserDataRequest { public string PlayFabId; public List<string> Keys; }
    public class GetUserDataResult { public Dictionary<string, UserDataRecord> Data; }
    public class UserDataRecord { public string Value; }
    public class AddUserVirtualCurrencyRequest { public string VirtualCurrency; public int Amount; }
    public class SubtractUserVirtualCurrencyRequest { public string VirtualCurrency; public int Amount; }
    public class ModifyUserVirtualCurrencyResult { }
    public class PurchaseItemRequest { public string ItemId, VirtualCurrency, CatalogVersion; public int Price; }
    /// <summary>
    /// Empty here; PlayFab's result lists the granted items.
    /// </summary>
    public class PurchaseItemResult { }
    public class ItemPurchaseRequest { public string ItemId; public uint Quantity; }
    public class StartPurchaseRequest { public string CatalogVersion, StoreId; public List<ItemPurchaseRequest> Items; }
    public class StartPurchaseResult { public string OrderId, CustomData; }
    public class ConfirmPurchaseRequest { public string OrderId; }
    public class ConfirmPurchaseResult { public List<ItemInstance> Items; }
    public class ItemInstance { public string ItemId; public List<string> BundleContents; }
    public class ValidateGooglePlayPurchaseRequest { public string ReceiptJson, Signature; }
    public class ValidateGooglePlayPurchaseResult { }
}
