/// <summary>
/// The game's fixed data, and the config loaded at start.
/// </summary>
public class Constants
{
    /// <summary>
    /// The default config id, one of the two ids, "easy" and "hard", that BuildScene gives
    /// HelperConfig.
    /// </summary>
    public static string configId = "easy";
    public static bool isVertical = true;

    /// <summary>
    /// Two daily reminders and one comeback reminder: id 1 fires on day 1 at 18:30, id 2 on day 3
    /// at 12:00 and id 3 on day 7 at 19:15.
    /// </summary>
    public static NotificationData[] notifications =
    {
        new NotificationData { notifID = 1, notifDay = 1, notifHours = 18, notifMinutes = 30, notifProfile = "daily" },
        new NotificationData { notifID = 2, notifDay = 3, notifHours = 12, notifMinutes = 0, notifProfile = "daily" },
        new NotificationData { notifID = 3, notifDay = 7, notifHours = 19, notifMinutes = 15, notifProfile = "comeback" }
    };

    /// <summary>
    /// Each pack's tile text comes from CoinsItemController, so the second pack shows "1500 COINS".
    /// </summary>
    public static PurchaseData[] purchases =
    {
        new PurchaseData { coins = 500 },
        new PurchaseData { coins = 1500 },
        new PurchaseData { coins = 5000 }
    };

    /// <summary>
    /// A skin's index in this array is the id that ShopCustomizationController saves and looks up,
    /// so "skin_gold" is 2; reordering these entries changes which skin a saved id means. No entry
    /// sets unlockData.value, so each one stays 0.
    /// </summary>
    public static CustomizationData[] customizations =
    {
        new CustomizationData { playfabID = "skin_red", unlockData = new CustomizationData.UnlockData { type = UnlockCustoType.coins } },
        new CustomizationData { playfabID = "skin_blue", unlockData = new CustomizationData.UnlockData { type = UnlockCustoType.coins } },
        new CustomizationData { playfabID = "skin_gold", unlockData = new CustomizationData.UnlockData { type = UnlockCustoType.pack } },
        new CustomizationData { playfabID = "skin_ninja", unlockData = new CustomizationData.UnlockData { type = UnlockCustoType.pack } }
    };
}
