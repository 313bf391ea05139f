using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using GAFInternal.Core;
using GoogleMobileAds.Api;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the example does: the example's scene, frames run through the engine
/// stand-in, and what PlayerPrefs, the labels and the log then hold.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own writer. The redirect
    /// stays in place after the test ends.
    /// </summary>
    readonly StringWriter _log = new StringWriter();

    public GameTests()
    {
        Console.SetOut(_log);
    }

    string Log
    {
        get { return _log.ToString(); }
    }

    /// <summary>
    /// Escape makes characters such as '|', '(' and '.' in the text match as themselves rather than
    /// as regex syntax. Matches do not overlap.
    /// </summary>
    int Count(string text)
    {
        return Regex.Matches(Log, Regex.Escape(text)).Count;
    }

    /// <summary>
    /// Wipes the save and gives the device a new identifier, so the next launch starts as a new
    /// install on a new device. Restart on its own keeps both.
    /// </summary>
    static void NewPlayer()
    {
        PlayerPrefs.DeleteAll();
        SystemInfo.deviceUniqueIdentifier = Guid.NewGuid().ToString("N");
    }

    /// <summary>Starts the game again on the same device, with the save as it is.</summary>
    void Restart(Action beforeStart = null)
    {
        // Clearing first marks the previous run's objects as destroyed and drops their coroutines,
        // so nothing from that run is updated again.
        Engine.Clear();
        // Anything logged earlier in the test is dropped here, so asserts after Restart see only
        // this launch.
        _log.GetStringBuilder().Clear();
        Program.BuildScene();
        // Start has not run yet, because Start only runs inside Engine.Frame. A change made here,
        // such as the wrong title id in RefusedLoginLoadsDefaultConfigAndHidesLoader, is in place
        // when Start runs.
        beforeStart?.Invoke();
        // The first frame runs Start and then Update for behaviours on active objects. The second
        // frame lets coroutines that yielded once resume.
        Frames(2);
    }

    static void Frames(int count, float seconds = 1f / 60)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(seconds);
        }
    }

    static GameObject Find(string name)
    {
        // Unlike GameObject.Find, this also returns inactive objects, such as shop_panel_coins
        // before it is activated. First throws when no object has that name.
        return Engine.scene.First(o => o.name == name);
    }

    static int ServerCoins()
    {
        // The balance is read only if the success callback runs before GetUserCombinedInfo
        // returns. Otherwise, or on an error, -1 is returned.
        int balance = -1;
        PlayFabClientAPI.GetUserCombinedInfo(new GetUserCombinedInfoRequest(), r => balance = r.VirtualCurrency["CO"], e => { });
        return balance;
    }

    [Fact]
    public void StartLogsInLoadsConfigAndCatalogAndRequestsBannerUnlessPremium()
    {
        NewPlayer();
        Restart();
        Assert.Contains("(new account)", Log);
        Assert.Equal("4", GameController.config["gamesBetweenAds"]);
        Assert.Equal(2000, Constants.customizations[2].unlockData.value);
        Assert.Equal("Starter pack", Find("starter_pack").GetComponent<Text>().text);
        Assert.Contains("Banner ", Log);

        // This time the premium flag is saved before launch. Because Restart cleared the log, a
        // "Banner " line from the first launch cannot make this assert fail.
        NewPlayer();
        PlayerPrefs.SetInt("ppKeyIsPremium", 1);
        Restart();
        Assert.DoesNotContain("Banner ", Log);
    }

    [Fact]
    public void RefusedLoginLoadsDefaultConfigAndHidesLoader()
    {
        NewPlayer();
        // The title id is changed after the scene is built but before its first frame, so the
        // login uses it.
        Restart(() => HelperPlayFab.instance.titleID = "WRONG");
        Assert.Contains("Invalid title id", Log);
        // Config values are compared as strings: 5 after the refused login against 4 after a
        // normal login in the first test. The loader still ends and hides the store loader.
        Assert.Equal("5", GameController.config["gamesBetweenAds"]);
        Assert.True(GameLoader.instance.isConfigPlayFabLoaded);
        Assert.False(Find("store_loader").activeSelf);
    }

    [Fact]
    public void ConfigButtonCyclesConfigsAndIgnoresClicksWhileLoading()
    {
        NewPlayer();
        Restart();
        HelperConfig button = Find("config_button").GetComponent<HelperConfig>();
        Assert.Equal("EASY", button.labelButton.text);
        button.ChangeConfigClicked();
        // One frame runs after each click before the label and the config are checked.
        Frames(1);
        Assert.Equal("HARD", button.labelButton.text);
        Assert.Equal("3", GameController.config["gamesBetweenAds"]);
        button.ChangeConfigClicked();
        Frames(1);
        Assert.Equal("EASY", button.labelButton.text);
        Assert.Equal("4", GameController.config["gamesBetweenAds"]);

        // With the config marked as still loading, the click must leave configId at easy, where
        // the second click left it.
        GameLoader.instance.isConfigPlayFabLoaded = false;
        button.ChangeConfigClicked();
        Assert.Equal("easy", Constants.configId);
    }

    [Fact]
    public void FrameRateBandsSetQualityLevel()
    {
        NewPlayer();
        Restart();
        // Ten frames of 0.2 s give 5 frames per second, which the label shows and which gives
        // quality level 0. Twenty frames of 0.05 s (20 fps) give level 1, and 60 frames at 1/60 s
        // give level 2.
        Frames(10, 0.2f);
        Assert.Contains("Label: 5.00 FPS", Log);
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Frames(20, 0.05f);
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Frames(60);
        Assert.Equal(2, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void FacebookEventsCarryAmountsAndParameters()
    {
        // No scene or frames are needed here; only the lines these two calls log are checked.
        Singleton<HelperFacebookTracking>.Instance.LogPurchase(1.99f, "EUR", "coins_pack_2");
        Singleton<HelperFacebookTracking>.Instance.LogSpentCredits(3000, "StopPub");
        Assert.Matches("FB.LogPurchase 1.99 EUR .*_packagename=coins_pack_2", Log);
        Assert.Matches("FB.LogAppEvent fb_mobile_spent_credits 3000 .*_purchased_item=StopPub", Log);
    }

    [Fact]
    public void AnalyticsEventsStopFrom500000CoinsButDimensionsDoNot()
    {
        // At 499999 coins the design event is still logged, but at 500000 it is not. The custom
        // dimension is logged either way.
        PlayerPrefs.SetInt("ppKeyCoins", 499999);
        HelperGameAnalytics.NewDesignEvent("level_end", 3);
        PlayerPrefs.SetInt("ppKeyCoins", 500000);
        HelperGameAnalytics.NewDesignEvent("level_start");
        HelperGameAnalytics.SetCustomDimension01("easy");
        Assert.Contains("GameAnalytics.NewDesignEvent level_end 3", Log);
        Assert.DoesNotContain("level_start", Log);
        Assert.Contains("GameAnalytics.SetCustomDimension01 easy", Log);
    }

    [Fact]
    public void LeaderboardShowsReportedScoreAndProgress()
    {
        NewPlayer();
        Restart();
        // Engine.Clear put in a new local user that is not signed in, and the stub keeps scores
        // and progress only for a signed-in user, so these lines show values only if the game
        // signed in during its start frames.
        HelperLeaderboard leaderboard = Find("_sdk_leaderboard").GetComponent<HelperLeaderboard>();
        leaderboard.ReportScoreToLeaderboard("best_score", 1200);
        leaderboard.ReportProgressToLeaderboard("first_jump", 100);
        leaderboard.ShowLeaderboard();
        leaderboard.ShowAchievements();
        Assert.Matches("Leaderboards: .*best_score 1200", Log);
        Assert.Matches("Achievements: .*first_jump 100", Log);
    }

    [Fact]
    public void NotificationsAreScheduledOncePerInstall()
    {
        NewPlayer();
        Restart();
        foreach (NotificationData notif in Constants.notifications)
        {
            // The expected time is midnight today plus the offsets; for example notifDay 1,
            // notifHours 18 and notifMinutes 30 give tomorrow at 18:30. Each notification must
            // appear once, with its id and profile.
            DateTime at = DateTime.Today.AddDays(notif.notifDay).AddHours(notif.notifHours).AddMinutes(notif.notifMinutes);
            Assert.Equal(1, Count("ScheduleNotification at " + at.ToString("yyyy-MM-dd HH:mm") + " | "));
            Assert.Equal(1, Count("| " + notif.notifID + " | " + notif.notifProfile));
        }
        Assert.DoesNotContain("| ui.notification", Log);

        // A second launch on the same save must schedule nothing.
        Restart();
        Assert.DoesNotContain("ScheduleNotification", Log);
    }

    [Fact]
    public void AdsShowBannerAndInterstitialsWithMusicMuted()
    {
        NewPlayer();
        // Music is switched on in the save, so the regex below can check that it is muted while an
        // interstitial shows and unmuted once the ad is destroyed.
        PlayerPrefs.SetInt("ppKeyMusic", 1);
        Restart();
        HelperAdMob ads = Find("_sdk_admob").GetComponent<HelperAdMob>();
        ads.DisplayBanner(true);
        ads.DisplayBanner(false);
        Assert.Matches("Bottom: shown\\s+Banner .* Bottom: hidden", Log);
        ((BannerView)typeof(HelperAdMob).GetField("_bannerView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ads)).Click();
        Frames(3);
        ads.DisplayBanner(true);
        Assert.Matches("Bottom: shown\\s*$", Log);

        // With the load error set, the first retry cannot load. Clearing it lets the second retry
        // load and show an interstitial.
        Ad.loadError = "No fill";
        ads.StartCoroutine(ads.RetryAdMob());
        Frames(20);
        Ad.loadError = null;
        ads.StartCoroutine(ads.RetryAdMob());
        Frames(20);
        Assert.Matches("Interstitial .*: shown\\s+Music mute True\\s+.*destroyed\\s+Music mute False\\s+Interstitial .*: load for", Log);
        // A third retry must show a second interstitial, giving two unmutes and two shown lines in
        // all.
        ads.StartCoroutine(ads.RetryAdMob());
        Frames(20);
        Assert.Equal(2, Count("Music mute False"));
        Assert.Matches("(Interstitial .*: shown[\\s\\S]*){2}", Log);
    }

    [Fact]
    public void CoinShopLaysOutTilesWithStoreIds()
    {
        NewPlayer();
        Restart();
        GameObject panel = Find("shop_panel_coins");
        // SetActive runs Awake and OnEnable at once through Engine.Refresh; the two frames then
        // run Start and Update.
        panel.SetActive(true);
        Frames(2);
        ShopCoinsController shop = panel.GetComponent<ShopCoinsController>();
        Assert.Equal("COINS SHOP", shop.title.text);
        Assert.Contains("Tune.MeasureEvent open_shop", Log);
        Assert.Equal(new[] { "coins_pack_1", "coins_pack_2", "coins_pack_3" }, shop.coinsControllerInstances.Select(c => c.itemId));
        Assert.Equal("1500 COINS", shop.coinsControllerInstances[1].label.text);
        // On the stub's 1080 by 1920 screen, 360 by 640 is a third of the width and a third of the
        // height.
        Vector2 cell = shop.contentContainer.GetComponent<GridLayoutGroup>().cellSize;
        Assert.Equal(360f, cell.x);
        Assert.Equal(640f, cell.y);
        Assert.False(Find("store_loader").activeSelf);
    }

    [Fact]
    public void ValidatedPurchasesCreditCoinsAndStarterPack()
    {
        NewPlayer();
        Restart();
        HelperPlayFab playFab = HelperPlayFab.instance;
        // Receipts are refused by default, so the new player's 100 coins stay unchanged.
        playFab.ValidatePurchase("receipt", "signature", "EUR", 99, "coins_pack_1", "coins");
        Assert.Contains("ValidateGoogleReceipt failed", Log);
        Assert.Equal(100, PlayerPrefs.GetInt("ppKeyCoins"));

        // Reset in finally, so later tests see receipts refused again even when an assert here
        // throws.
        PlayFabClientAPI.acceptGooglePlayReceipts = true;
        try
        {
            playFab.ValidatePurchase("receipt", "signature", "EUR", 99, "coins_pack_1", "coins");
            // coins_pack_1 adds 500 (100 to 600). The starter pack then adds 1000 (600 to 1600),
            // unlocks customizations 2 and 3, and sets premium, which hides the banner.
            Assert.Equal(600, PlayerPrefs.GetInt("ppKeyCoins"));
            Assert.Contains("GameAnalytics.NewBusinessEventGooglePlay EUR 99 coins coins_pack_1 store receipt signature", Log);
            Assert.Contains("FB.LogPurchase 99 EUR", Log);
            Assert.Contains("Tune.MeasureEvent purchase 99 EUR coins_pack_1 receipt signature", Log);

            playFab.ValidatePurchase("receipt", "signature", "EUR", 199, "starterpack1", "pack");
            Assert.Equal(1600, PlayerPrefs.GetInt("ppKeyCoins"));
            Assert.Equal("#2#3", PlayerPrefs.GetString("ppKeyCustomizationsUnlocked"));
            Assert.Equal(1, PlayerPrefs.GetInt("ppKeyIsPremium"));
            Assert.Contains("Bottom: hidden", Log);
        }
        finally
        {
            PlayFabClientAPI.acceptGooglePlayReceipts = false;
        }
    }

    [Fact]
    public void CoinPurchaseOfStopPubNeedsEnoughCoins()
    {
        NewPlayer();
        Restart();
        HelperPlayFab.instance.StartPlayFabPurchase("StopPub");
        // The new player's 100 coins are not enough. After 3000 are added, the purchase succeeds
        // and the server is left with 100, so StopPub cost 3000.
        Assert.Contains("confirm fail Insufficient funds", Log);
        Assert.Equal(0, PlayerPrefs.GetInt("ppKeyIsPremium"));

        HelperPlayFab.instance.AddVirtualCurrency(3000);
        HelperPlayFab.instance.StartPlayFabPurchase("StopPub");
        Assert.Equal(1, PlayerPrefs.GetInt("ppKeyIsPremium"));
        Assert.Contains("Bottom: hidden", Log);
        Assert.Equal(100, ServerCoins());
    }

    [Fact]
    public void RestorePackGivesBackSkinsPremiumAndCoins()
    {
        NewPlayer();
        Restart();
        HelperPlayFab.instance.RestorePack("starterpack1");
        // The restore puts #2#3 at the start of the unlock list, sets premium and skin visibility,
        // and adds 1000 coins to the starting 100.
        Assert.StartsWith("#2#3#", PlayerPrefs.GetString("ppKeyCustomizationsUnlocked"));
        Assert.Equal(1, PlayerPrefs.GetInt("ppKeyIsPremium"));
        Assert.Equal(1, PlayerPrefs.GetInt("ppKeySkinVisibility"));
        Assert.Equal(1100, PlayerPrefs.GetInt("ppKeyCoins"));
    }

    [Fact]
    public void UserDataComesBackOnAFreshInstall()
    {
        NewPlayer();
        Restart();
        // These values are saved to the server. The local save is then wiped except for the
        // missions group, so after relaunch the customizations come back from the server while the
        // local missions group, 7, is kept over the saved 4.
        PlayerPrefs.SetString("ppKeyCustomizationsUnlocked", "#1");
        PlayerPrefs.SetInt("ppKeyMissionsGroup", 4);
        HelperPlayFab.instance.SetUserData();
        Assert.Contains("Successfully updated user data", Log);

        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("ppKeyMissionsGroup", 7);
        Restart();
        Assert.Equal("#1", PlayerPrefs.GetString("ppKeyCustomizationsUnlocked"));
        Assert.Equal(100, PlayerPrefs.GetInt("ppKeyCoins"));
        Assert.Equal(7, PlayerPrefs.GetInt("ppKeyMissionsGroup"));
    }

    [Fact]
    public void LocalCoinsAreSyncedToPlayFabAndItemsCostCoins()
    {
        NewPlayer();
        Restart();
        Assert.Equal(100, PlayerPrefs.GetInt("ppKeyCoins"));
        // Relaunching pushes local coins to the server: 300 locally gives 300 there. skin_red at
        // 200 leaves 100, and skin_blue at a price of 100 is rejected. Lowering local coins to 50
        // brings the server down to 50 at the next launch.
        PlayerPrefs.SetInt("ppKeyCoins", 300);
        Restart();
        Assert.Equal(300, ServerCoins());
        HelperPlayFab.instance.AddInventoryItem("skin_red", 200);
        Assert.Equal(100, ServerCoins());
        HelperPlayFab.instance.AddInventoryItem("skin_blue", 100);
        Assert.Contains("AddInventoryItem Wrong price", Log);

        PlayerPrefs.SetInt("ppKeyCoins", 50);
        Restart();
        Assert.Equal(50, ServerCoins());
    }

    [Fact]
    public void TitleDataIsLogged()
    {
        NewPlayer();
        Restart();
        HelperPlayFab.instance.ClientGetTitleData();
        Assert.Contains("news: Double coins all weekend", Log);
        Assert.Contains("minVersion: 1.2.0", Log);
    }

    [Fact]
    public void MissionNoticesShowOneAtATime()
    {
        NewPlayer();
        Restart();
        MissionNotifController notice = Find("mission_notif").GetComponent<MissionNotifController>();
        // A second notice arrives while the first is open. Only the first is shown, animated and
        // sounded; ending its animation shows the queued one.
        notice.NotifMission("Collect 10 coins");
        notice.NotifMission("Jump 5 times");
        Assert.Equal("Collect 10 coins", notice.label.text);
        Assert.Equal(1, Count("trigger MissionNotifOpen"));
        Assert.Equal(1, Count("plays mission_complete"));
        notice.EndAnimNotif();
        Assert.Equal("Jump 5 times", notice.label.text);
    }

    [Fact]
    public void GAFBehaviourFindsItsRequiredComponents()
    {
        // No Restart here. The stub's AddComponent first adds each RequireComponent type that is
        // missing, so the renderer and filter compared below are the components added that way.
        GameObject gaf = new GameObject("gaf");
        GAFBehaviour behaviour = gaf.AddComponent<GAFBehaviour>();
        Assert.Same(gaf.transform, behaviour.cachedTransform);
        Assert.NotNull(behaviour.cachedRenderer);
        Assert.Same(gaf.GetComponent<MeshRenderer>(), behaviour.cachedRenderer);
        Assert.NotNull(behaviour.cachedFilter);
        Assert.Same(gaf.GetComponent<MeshFilter>(), behaviour.cachedFilter);
    }
}
