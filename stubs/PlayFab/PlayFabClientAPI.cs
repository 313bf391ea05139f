// Stand-in for the PlayFab client SDK and the title's server behind it: the server runs in the process and
// answers at once, reads the title from PlayFabTitle.json beside the program and keeps players in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using PlayFab.ClientModels;

namespace PlayFab
{
    public class PlayFabError
    {
        public string ErrorMessage;
        /// <summary>
        /// This is a string that stays null here, while the SDK's ErrorDetails is a dictionary from
        /// field names to lists of messages.
        /// </summary>
        public string ErrorDetails;

        public override string ToString()
        {
            return "PlayFabError: " + ErrorMessage;
        }
    }

    public static class PlayFabSettings
    {
        public static string TitleId;
    }

    public static class PlayFabClientAPI
    {
        class Title
        {
            public string TitleId;
            public Dictionary<string, int> VirtualCurrency;
            public Dictionary<string, string> TitleData;
            public Dictionary<string, List<CatalogItem>> Catalogs;
            public List<StoreItem> Store;
        }

        class Player
        {
            public string Id;
            public Dictionary<string, int> VirtualCurrency;
            public Dictionary<string, string> Data = new Dictionary<string, string>();
            public List<string> Inventory = new List<string>();
        }

        class Refusal : Exception
        {
            public Refusal(string message) : base(message)
            {
            }
        }

        /// <summary>The store's billing check: receipts are unpaid unless a test's own call sets this.</summary>
        public static bool acceptGooglePlayReceipts;

        static readonly Title _title = JsonSerializer.Deserialize<Title>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "PlayFabTitle.json")), new JsonSerializerOptions { IncludeFields = true });
        static readonly Dictionary<string, Player> _players = new Dictionary<string, Player>();
        static readonly Dictionary<string, List<CatalogItem>> _orders = new Dictionary<string, List<CatalogItem>>();
        static Player _player;
        static int _orderCount;

        static void Answer<T>(Action<T> onSuccess, Action<PlayFabError> onError, Func<T> server, bool needsLogin = true)
        {
            T result;
            try
            {
                // Here a call made before login reaches onError, while the SDK throws a
                // PlayFabException with this message at the caller.
                if (needsLogin && _player == null)
                {
                    throw new Refusal("Must be logged in to call this method");
                }
                result = server();
            }
            catch (Refusal e)
            {
                onError(new PlayFabError { ErrorMessage = e.Message });
                return;
            }
            // Only a Refusal reaches onError; any other exception thrown inside goes back to the
            // caller, whereas the SDK reports failed calls through onError.
            onSuccess(result);
        }

        static CatalogItem Item(string catalogVersion, string itemId)
        {
            CatalogItem item = Catalog(catalogVersion).FirstOrDefault(i => i.ItemId == itemId);
            return item ?? throw new Refusal("Item not found: " + itemId);
        }

        static List<CatalogItem> Catalog(string catalogVersion)
        {
            return _title.Catalogs.TryGetValue(catalogVersion ?? "", out List<CatalogItem> catalog) ? catalog : throw new Refusal("Catalog not found: " + catalogVersion);
        }

        static void Pay(string currency, int amount)
        {
            if (_player.VirtualCurrency.GetValueOrDefault(currency) < amount)
            {
                throw new Refusal("Insufficient funds");
            }
            Credit(currency, -amount);
        }

        static void Credit(string currency, int amount)
        {
            _player.VirtualCurrency[currency] = _player.VirtualCurrency.GetValueOrDefault(currency) + amount;
        }

        /// <summary>Adds the item to the inventory; a bundle also adds each item and currency that it holds.</summary>
        static IEnumerable<ItemInstance> Grant(CatalogItem item)
        {
            List<string> contents = item.Bundle?.BundledItems;
            foreach (KeyValuePair<string, uint> currency in item.Bundle?.BundledVirtualCurrencies ?? new Dictionary<string, uint>())
            {
                Credit(currency.Key, (int)currency.Value);
            }
            List<ItemInstance> granted = new List<ItemInstance> { new ItemInstance { ItemId = item.ItemId, BundleContents = contents } };
            granted.AddRange((contents ?? new List<string>()).Select(id => new ItemInstance { ItemId = id }));
            _player.Inventory.AddRange(granted.Select(i => i.ItemId));
            return granted;
        }

        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> onSuccess, Action<PlayFabError> onError)
        {
            _player = null;
            Answer(onSuccess, onError, () =>
            {
                // Only the request's TitleId is compared; the SDK falls back to
                // PlayFabSettings.TitleId when the request has none, and this stub never reads
                // that setting.
                if (request.TitleId != _title.TitleId)
                {
                    throw new Refusal("Invalid title id: " + request.TitleId);
                }
                bool created = !_players.ContainsKey(request.CustomId);
                if (created && request.CreateAccount != true)
                {
                    throw new Refusal("User not found");
                }
                if (created)
                {
                    _players[request.CustomId] = new Player { Id = Guid.NewGuid().ToString("N").Substring(0, 16).ToUpper(), VirtualCurrency = new Dictionary<string, int>(_title.VirtualCurrency) };
                }
                _player = _players[request.CustomId];
                return new LoginResult { PlayFabId = _player.Id, NewlyCreated = created };
            }, false);
        }

        public static void GetUserCombinedInfo(GetUserCombinedInfoRequest request, Action<GetUserCombinedInfoResult> onSuccess, Action<PlayFabError> onError)
        {
            Answer(onSuccess, onError, () => new GetUserCombinedInfoResult { VirtualCurrency = new Dictionary<string, int>(_player.VirtualCurrency) });
        }

        public static void GetCatalogItems(GetCatalogItemsRequest request, Action<GetCatalogItemsResult> onSuccess, Action<PlayFabError> onError)
        {
            Answer(onSuccess, onError, () => new GetCatalogItemsResult { Catalog = Catalog(request.CatalogVersion) });
        }

        public static void GetStoreItems(GetStoreItemsRequest request, Action<GetStoreItemsResult> onSuccess, Action<PlayFabError> onError)
        {
            Answer(onSuccess, onError, () => new GetStoreItemsResult { Store = _title.Store.Where(s => Item(request.CatalogVersion, s.ItemId) != null).ToList() });
        }

        public static void GetTitleData(GetTitleDataRequest request, Action<GetTitleDataResult> onSuccess, Action<PlayFabError> onError)
        {
            Answer(onSuccess, onError, () => new GetTitleDataResult { Data = _title.TitleData });
        }

        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> onSuccess, Action<PlayFabError> onError)
        {
            Answer(onSuccess, onError, () =>
            {
                foreach (KeyValuePair<string, string> data in request.Data)
                {
                    _player.Data[data.Key] = data.Value;
                }
                return new UpdateUserDataResult();
            });
        }

        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> onSuccess, Action<PlayFabError> onError)
        {
            // The request's PlayFabId and Keys are ignored and all of the logged-in player's data
            // is returned; the SDK can read another player's data and filters by Keys.
            Answer(onSuccess, onError, () => new GetUserDataResult { Data = _player.Data.ToDictionary(d => d.Key, d => new UserDataRecord { Value = d.Value }) });
        }

        public static void AddUserVirtualCurrency(AddUserVirtualCurrencyRequest request, Action<ModifyUserVirtualCurrencyResult> onSuccess, Action<PlayFabError> onError)
        {
            Answer(onSuccess, onError, () =>
            {
                Credit(request.VirtualCurrency, request.Amount);
                return new ModifyUserVirtualCurrencyResult();
            });
        }

        public static void SubtractUserVirtualCurrency(SubtractUserVirtualCurrencyRequest request, Action<ModifyUserVirtualCurrencyResult> onSuccess, Action<PlayFabError> onError)
        {
            Answer(onSuccess, onError, () =>
            {
                Credit(request.VirtualCurrency, -request.Amount);
                return new ModifyUserVirtualCurrencyResult();
            });
        }

        public static void PurchaseItem(PurchaseItemRequest request, Action<PurchaseItemResult> onSuccess, Action<PlayFabError> onError)
        {
            Answer(onSuccess, onError, () =>
            {
                CatalogItem item = Item(request.CatalogVersion, request.ItemId);
                if (item.VirtualCurrencyPrices == null || !item.VirtualCurrencyPrices.TryGetValue(request.VirtualCurrency, out uint price) || price != request.Price)
                {
                    throw new Refusal("Wrong price for " + request.ItemId);
                }
                Pay(request.VirtualCurrency, request.Price);
                Grant(item);
                return new PurchaseItemResult();
            });
        }

        public static void StartPurchase(StartPurchaseRequest request, Action<StartPurchaseResult> onSuccess, Action<PlayFabError> onError)
        {
            Answer(onSuccess, onError, () =>
            {
                string orderId = (++_orderCount).ToString("D8");
                // Prices come from the catalog and StoreId is not read, while the SDK applies the
                // store's own prices where the store sets them.
                _orders[orderId] = request.Items.SelectMany(i => Enumerable.Repeat(Item(request.CatalogVersion, i.ItemId), (int)i.Quantity)).ToList();
                return new StartPurchaseResult { OrderId = orderId };
            });
        }

        /// <summary>Pays the order in CO and grants its items.</summary>
        public static void ConfirmPurchase(ConfirmPurchaseRequest request, Action<ConfirmPurchaseResult> onSuccess, Action<PlayFabError> onError)
        {
            // The SDK needs the order paid through PayForPurchase before this call; the stub has
            // no such step, so confirming is what pays.
            Answer(onSuccess, onError, () =>
            {
                if (!_orders.Remove(request.OrderId ?? "", out List<CatalogItem> items))
                {
                    throw new Refusal("Order not found: " + request.OrderId);
                }
                if (items.Any(i => i.VirtualCurrencyPrices?.ContainsKey("CO") != true))
                {
                    throw new Refusal("No CO price for the order " + request.OrderId);
                }
                Pay("CO", items.Sum(i => (int)i.VirtualCurrencyPrices["CO"]));
                return new ConfirmPurchaseResult { Items = items.SelectMany(Grant).ToList() };
            });
        }

        public static void ValidateGooglePlayPurchase(ValidateGooglePlayPurchaseRequest request, Action<ValidateGooglePlayPurchaseResult> onSuccess, Action<PlayFabError> onError)
        {
            // Answers only from the flag; the SDK checks the receipt with Google Play and grants
            // the bought catalog item, which nothing here does.
            Answer(onSuccess, onError, () => acceptGooglePlayReceipts ? new ValidateGooglePlayPurchaseResult() : throw new Refusal("Receipt not paid"));
        }
    }
}
