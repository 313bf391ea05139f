// The start: the host's part that Unity would play. It builds the game's scene, runs frames, then calls
// the scripts' public methods from typed commands, one a line:
//   frames N [seconds]         runs N frames of that many seconds (1/60 by default)
//   OBJECT METHOD [ARGS...]    calls that method on the object or its first component that has it
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// The PlayFab title id, copied into HelperPlayFab.titleID as the scene is built.
    /// </summary>
    public const string titleId = "4F2E1";

    /// <summary>The game's scene, with its inspector fields set.</summary>
    public static void BuildScene()
    {
        // Kept in a local because two of its fields are set later: titleID just below, and
        // starterPackInstance once the offer object exists.
        HelperPlayFab playFab = new GameObject("_sdk_playfab").AddComponent<HelperPlayFab>();
        playFab.titleID = titleId;
        new GameObject("_sdk_admob").AddComponent<HelperAdMob>();
        new GameObject("_sdk_notifications").AddComponent<HelperNotifications>();
        new GameObject("_sdk_facebook").AddComponent<HelperFacebookTracking>();
        new GameObject("_sdk_gameanalytics").AddComponent<HelperGameAnalytics>();
        new GameObject("_sdk_leaderboard").AddComponent<HelperLeaderboard>();
        new GameObject("game_loader").AddComponent<GameLoader>();
        new GameObject("game_controller").AddComponent<GameController>();
        new GameObject("fps").AddComponent<HelperFPS>();

        GameObject configButton = new GameObject("config_button");
        HelperConfig config = configButton.AddComponent<HelperConfig>();
        config.configIds = new string[] { "easy", "hard" };
        // The label is a Text on the button's own object, beside the HelperConfig that points to
        // it.
        config.labelButton = configButton.AddComponent<Text>();

        GameObject notice = new GameObject("mission_notif");
        notice.AddComponent<Animator>();
        MissionNotifController mission = notice.AddComponent<MissionNotifController>();
        mission.label = notice.AddComponent<Text>();
        mission.missionNotifSound = new AudioClip { name = "mission_complete" };

        // The loader is a separate object, so StoreItemsManager.UnactiveLoader hides only it and
        // not the store_items object.
        new GameObject("store_items").AddComponent<StoreItemsManager>().loader = new GameObject("store_loader");

        GameObject offer = new GameObject("starter_pack");
        // HelperPlayFab reaches the offer only through this field, and its label is set on the
        // line after.
        playFab.starterPackInstance = offer.AddComponent<StarterPackManager>();
        playFab.starterPackInstance.label = offer.AddComponent<Text>();

        // The tile is a live scene object passed as the coin shop's prefab, with its label already
        // wired.
        GameObject tile = new GameObject("coins_tile");
        tile.AddComponent<CoinsItemController>().label = tile.AddComponent<Text>();
        GameObject coinsPanel = new GameObject("shop_panel_coins");
        coinsPanel.SetActive(false);
        ShopCoinsController coins = coinsPanel.AddComponent<ShopCoinsController>();
        coins.prefab = tile;
        coins.title = coinsPanel.AddComponent<Text>();
        coins.contentContainer = new GameObject("shop_coins_content");
        // The content container is parented under the coin panel, and its grid holds 3 columns or
        // rows as constraintCount sets.
        coins.contentContainer.transform.SetParent(coinsPanel.transform);
        coins.contentContainer.AddComponent<GridLayoutGroup>().constraintCount = 3;

        GameObject customizationPanel = new GameObject("shop_panel_customization");
        customizationPanel.SetActive(false);
        customizationPanel.AddComponent<ShopCustomizationController>().label = customizationPanel.AddComponent<Text>();
    }

    public static void Main()
    {
        // After the scene is built, 60 frames of 1/60 s pass, one simulated second, before the
        // first command is read.
        BuildScene();
        for (int i = 0; i < 60; i++)
        {
            Engine.Frame(1f / 60);
        }
        string line;
        // ReadLine gives null at the end of input, which ends the program.
        while ((line = Console.ReadLine()) != null)
        {
            // Any exception from a command is logged as its type name and message, and the loop
            // goes on to the next line.
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Debug.Log(e.GetType().Name + ": " + e.Message);
            }
        }
    }

    static void Run(string line)
    {
        // With a count of 3, the third piece keeps the rest of the line whole, so "coins_tile
        // SetActive false" gives the object, the method and "false".
        string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        if (words[0] == "frames")
        {
            // Split again with no count so the seconds are a word of their own; "frames 10 0.5"
            // runs 10 frames of half a second, and a bare "frames" throws, which Main logs.
            string[] frames = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // InvariantCulture makes "0.5" parse with a dot whatever the machine's locale.
            float seconds = frames.Length > 2 ? float.Parse(frames[2], CultureInfo.InvariantCulture) : 1f / 60;
            for (int i = 0; i < int.Parse(frames[1]); i++)
            {
                Engine.Frame(seconds);
            }
            return;
        }
        // When several objects share a name, the first one in Engine.scene is taken.
        GameObject target = Engine.scene.FirstOrDefault(o => o.name == words[0]);
        if (target == null || words.Length < 2)
        {
            Debug.Log("No object " + words[0] + ", or no method named");
            return;
        }
        // The GameObject itself is searched first, then its components in order, and the first
        // overload whose argument count fits is called.
        foreach (object owner in new object[] { target }.Concat(target.GetComponents<Component>()))
        {
            foreach (MethodInfo method in owner.GetType().GetMethods().Where(m => m.Name == words[1]))
            {
                ParameterInfo[] parameters = method.GetParameters();
                // Splitting into at most as many pieces as there are parameters gives the last
                // parameter the rest of the text, spaces included; with no parameters the count is
                // 1, so any argument makes that overload skip.
                string[] args = words.Length > 2 ? words[2].Split(' ', Math.Max(parameters.Length, 1), StringSplitOptions.RemoveEmptyEntries) : new string[0];
                // An overload is skipped when there are more words than parameters or fewer than
                // its required ones.
                if (args.Length > parameters.Length || args.Length < parameters.Count(p => !p.IsOptional))
                {
                    continue;
                }
                // Missing trailing arguments take their default values, enums parse by name, and
                // the others go through Convert; a word that does not convert throws to Main
                // instead of trying the next overload.
                object[] values = parameters.Select((p, i) => i >= args.Length ? p.DefaultValue : p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, args[i]) : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                // DoNotWrapExceptions lets Main log the method's own exception rather than a
                // TargetInvocationException.
                object result = method.Invoke(owner, BindingFlags.DoNotWrapExceptions, null, values, null);
                if (result is IEnumerator routine)
                {
                    ((MonoBehaviour)owner).StartCoroutine(routine);
                }
                else if (result != null)
                {
                    Debug.Log(words[1] + " returned " + result);
                }
                // One frame of 1/60 s runs after every call, so anything the call left for the
                // next frame is done before the next line is read.
                Engine.Frame(1f / 60);
                return;
            }
        }
        // Reached when no owner has a method of that name that takes the given number of words.
        Debug.Log("No method " + words[1] + " on " + words[0]);
    }
}
