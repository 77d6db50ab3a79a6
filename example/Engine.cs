// The engine's part, as a console program: builds the menus' scene in code with blank sprites,
// calls Awake and Start on every MonoBehaviour, runs its frames and taps its buttons on the
// commands read from standard input. The tests load the same scene through Load.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Engine
{
    /// <summary>
    /// Each input line is one command, split at its first space, so "click  AddToLootButton2" still
    /// finds the name after Trim. An empty line, an unknown verb or a wait whose number does not
    /// parse prints the usage line, and the loop ends only at the end of input.
    /// </summary>
    public static void Main()
    {
        Load();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2);
            // The number is parsed with the invariant culture, so "wait 1.5" works under any
            // locale and "wait 1,5" is rejected.
            float seconds;
            if (words[0] == "click" && words.Length == 2)
            {
                Click(words[1].Trim());
            }
            else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
            {
                Wait(seconds);
            }
            else if (words[0] == "show")
            {
                Show();
            }
            else
            {
                Console.WriteLine("commands: click NAME | wait SECONDS | show");
            }
        }
        // TestSave.Update saves on every frame, but it runs first in each frame, so prefs that
        // later scripts change in the last frame reach the file only through this final save.
        PlayerPrefs.Save();
    }

    // A new scene: the one before it is dropped, and the prefs stay as they are.
    public static void Load()
    {
        // Clearing the roots hides the old scene from Find, Frame and Show. The in-memory prefs
        // remain, so the new scene's Awake and Start read what the old one saved, which is how the
        // tests check that progress survives a reload.
        GameObject.sceneRoots.Clear();

        // SceneManager is the first root and TestSave its first component, so TestSave comes first
        // in every Awake, Start and Update pass, since those passes walk roots in creation order
        // and components in the order added.
        GameObject sceneManager = new GameObject("SceneManager");
        sceneManager.AddComponent<TestSave>();
        IconHandler icons = sceneManager.AddComponent<IconHandler>();
        AdForKeys ads = sceneManager.AddComponent<AdForKeys>();
        Disclaimer disclaimer = sceneManager.AddComponent<Disclaimer>();
        Animations animations = sceneManager.AddComponent<Animations>();
        icons.SceneManager = sceneManager;
        ads.SceneManager = sceneManager;

        AdManager adManager = new GameObject("AdManager").AddComponent<AdManager>();

        GameObject prefabs = new GameObject("Prefabs");
        // The templates sit under an inactive parent, so Find, Click, Show and Frame skip them,
        // while copies made with Instantiate become active roots of their own.
        prefabs.SetActive(false);
        // The CanvasRenderer is needed because the stub's CrossFadeAlpha sets the alpha on it and
        // would hit a null reference without one, and the Button lets copies be tapped by name.
        icons.IconPrefab = Make("IconPrefab", prefabs, typeof(SpriteRenderer), typeof(Image), typeof(CanvasRenderer), typeof(Button));
        icons.IconBorderPrefab = Make("IconBorderPrefab", prefabs, typeof(SpriteRenderer), typeof(Image), typeof(CanvasRenderer));

        GameObject canvas = new GameObject("Canvas");
        // Once DisclaimerWindow is hidden, UnderstoodButton is hidden from Find too, because Find
        // does not look below an inactive object.
        disclaimer.DisclaimerWindow = Make("DisclaimerWindow", canvas);
        MakeButton("UnderstoodButton", disclaimer.DisclaimerWindow, disclaimer.Understood);

        icons.MainUserIcon = Make("MainUserIcon", canvas, typeof(Image));
        MakeButton("ProfileButton", canvas, icons.OpenProfile);
        icons.IconTab = Make("IconTab", canvas, typeof(Animator));
        icons.IconAnimator = icons.IconTab.GetComponent<Animator>();
        icons.UserIcon = Make("UserIcon", icons.IconTab, typeof(Image));
        icons.iconcounttext = Make("iconcounttext", icons.IconTab, typeof(Text)).GetComponent<Text>();
        icons.IconScrollView = Make("IconScrollView", icons.IconTab);
        MakeButton("SetIconButton", icons.IconTab, icons.SetUserIcon);
        MakeButton("BloodMoonButton", icons.IconTab, icons.SpawnBloodMoon);
        MakeButton("JunglersButton", icons.IconTab, icons.SpawnJunglers);
        MakeButton("CloseProfileButton", icons.IconTab, icons.CloseProfile);
        MakeButton("WhatsNewButton", canvas, icons.WhatsNewAnim);
        icons.WhatsNewAnimator = Make("WhatsNew", canvas, typeof(Animator)).GetComponent<Animator>();

        MakeButton("LootButton", canvas, icons.AfterAddToLoot);
        icons.AddToLootCanvas = Make("AddToLootCanvas", canvas);
        icons.IconPanelView = Make("IconPanelView", icons.AddToLootCanvas);
        icons.IconBorderPanelView = Make("IconBorderPanelView", icons.AddToLootCanvas);
        icons.raritytext2 = Make("raritytext2", icons.AddToLootCanvas, typeof(Text), typeof(CanvasRenderer)).GetComponent<Text>();
        icons.RandomEssenceObject = Make("RandomEssenceObject", icons.AddToLootCanvas);
        icons.RandomEssenceText = Make("RandomEssenceText", icons.RandomEssenceObject, typeof(Text)).GetComponent<Text>();
        icons.AlreadyOwned2 = Make("AlreadyOwned2", icons.AddToLootCanvas);
        icons.AddToLootButton2 = MakeButton("AddToLootButton2", icons.AddToLootCanvas, icons.AddIconToLoot);

        MakeButton("UpgradesButton", canvas, animations.openUpgrades);
        animations.UpgradesCanvas = Make("UpgradesCanvas", canvas);
        animations.upgradesWindow = Make("UpgradesWindow", animations.UpgradesCanvas, typeof(Animator));
        animations.upgrades = animations.upgradesWindow.GetComponent<Animator>();
        MakeButton("CloseUpgradesButton", animations.upgradesWindow, animations.closeUpgrades);

        // Each skin's sprite is named after its object, so the tests can tell which skin reached
        // InspectImage. skins[i] is the skin just added, so each listener is bound to its own
        // skin.
        List<ButtonScript> skins = new List<ButtonScript>();
        for (int i = 0; i < 3; i++)
        {
            GameObject skin = Make("Skin" + i, canvas, typeof(Image), typeof(ButtonScript), typeof(Button));
            skin.GetComponent<Image>().sprite = new Sprite { name = skin.name };
            skins.Add(skin.GetComponent<ButtonScript>());
            skin.GetComponent<Button>().onClick.AddListener(skins[i].Inspect);
        }
        GameObject inspectWindow = Make("InspectWindow", canvas);
        GameObject inspectImage = Make("InspectImage", inspectWindow, typeof(Image));
        foreach (ButtonScript skin in skins)
        {
            skin.InspectWindow = inspectWindow;
            skin.InspectImage = inspectImage;
        }

        ads.ADButton = MakeButton("ADButton", canvas, ads.ConfirmAdPanel).GetComponent<Button>();
        ads.ADCanvas = Make("ADCanvas", canvas);
        ads.QuestionCanvas = Make("QuestionCanvas", ads.ADCanvas);
        MakeButton("YesButton", ads.QuestionCanvas, ads.WatchAd);
        MakeButton("NoButton", ads.QuestionCanvas, ads.No);
        ads.FailCanvas = Make("FailCanvas", ads.ADCanvas);
        MakeButton("OkFailButton", ads.FailCanvas, ads.OkFail);
        MakeButton("BannerButton", canvas, adManager.ShowBanner);

        // The sizes add up to 78 + 19 + 3 + 6 + 7 ranks = 113, the total the tests expect after
        // the slash in iconcounttext. The names run by prefix and index, so Icons go from Icon0 to
        // Icon77.
        icons.Icons = Sprites("Icon", 78);
        icons.UltimateIcons = Sprites("Ultimate", 19);
        icons.BloodMoon = Sprites("BloodMoon", 3);
        icons.Junglers = Sprites("Jungler", 6);
        foreach (string rank in new[] { "Bronze", "Silver", "Gold", "Platinum", "Diamond", "Master", "Challenger" })
        {
            icons.RankIcons.Add(new Sprite { name = rank });
        }
        icons.IconBorderList.Add(new Sprite { name = "Border" });
        icons.HextechSprite.Add(new Sprite { name = "Hextech" });

        // The list is taken once, so every Awake runs before any Start, and a component added
        // during these calls gets neither. Later frames still update it, because Frame gathers the
        // behaviours anew.
        List<MonoBehaviour> behaviours = Behaviours();
        foreach (MonoBehaviour behaviour in behaviours)
        {
            Call(behaviour, "Awake");
        }
        foreach (MonoBehaviour behaviour in behaviours)
        {
            Call(behaviour, "Start");
        }
        // After this frame, each active script has had one Update before Load returns.
        Frame();
    }

    // Taps the button of the active object of that name, as a player does, then runs one frame.
    public static void Click(string name)
    {
        // Find skips inactive objects and everything under them, so a hidden button counts as
        // missing. Among several objects with the same name, the first in depth-first order wins.
        GameObject target = GameObject.Find(name);
        Button button = target == null ? null : target.GetComponent<Button>();
        if (button == null)
        {
            Console.WriteLine("no active button named " + name);
        }
        else if (!button.interactable)
        {
            Console.WriteLine(name + " is locked");
        }
        else
        {
            button.onClick.Invoke();
        }
        // The frame runs even when nothing was tapped, so every click command moves time on by 0.1
        // seconds.
        Frame();
    }

    /// <summary>
    /// Runs seconds / 0.1 frames, rounded. For example, wait 30 gives 300 frames, wait 0.04 rounds
    /// to 0 and runs none, and a negative time also runs none.
    /// </summary>
    public static void Wait(float seconds)
    {
        for (int frame = 0; frame < Math.Round(seconds / 0.1f); frame++)
        {
            Frame();
        }
    }

    /// <summary>
    /// Time moves on a fixed 0.1 seconds a frame, whatever the real time. The behaviours are
    /// gathered afresh each frame, so objects added or detached since the last one are counted.
    /// </summary>
    public static void Frame()
    {
        Time.deltaTime = 0.1f;
        foreach (MonoBehaviour behaviour in Behaviours())
        {
            // The flags are checked just before each call, so a script that an earlier Update in
            // the same frame disabled or hid gets no Update of its own.
            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
            {
                Call(behaviour, "Update");
            }
        }
    }

    /// <summary>
    /// Prints the active scene as a tree indented two spaces a level, for example "Canvas", then "
    /// DisclaimerWindow", then "    UnderstoodButton" on a fresh save.
    /// </summary>
    public static void Show()
    {
        foreach (GameObject root in GameObject.sceneRoots)
        {
            Show(root.transform, 0);
        }
    }

    static void Show(Transform transform, int depth)
    {
        GameObject shown = transform.gameObject;
        if (!shown.activeSelf)
        {
            return;
        }
        string line = new string(' ', 2 * depth) + shown.name;
        Image image = shown.GetComponent<Image>();
        Text text = shown.GetComponent<Text>();
        Button button = shown.GetComponent<Button>();
        Animator animator = shown.GetComponent<Animator>();
        if (image != null && image.sprite != null)
        {
            line += " image=" + image.sprite.name;
        }
        if (text != null)
        {
            line += " text=\"" + text.text + "\"";
        }
        if (button != null && !button.interactable)
        {
            line += " locked";
        }
        if (animator != null)
        {
            line += animator.enabled ? " animator on" : " animator off";
        }
        Console.WriteLine(line);
        for (int i = 0; i < transform.childCount; i++)
        {
            Show(transform.GetChild(i), depth + 1);
        }
    }

    /// <summary>
    /// The GameObject constructor registers every new object as a scene root, and SetParent moves
    /// it from there under parent. Children therefore keep the order they were made in, which is
    /// the order Find, Show and Frame walk.
    /// </summary>
    static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        GameObject made = new GameObject(name);
        made.transform.SetParent(parent.transform);
        foreach (Type component in components)
        {
            made.AddComponent(component);
        }
        return made;
    }

    static GameObject MakeButton(string name, GameObject parent, Action onClick)
    {
        GameObject made = Make(name, parent, typeof(Image), typeof(Button));
        made.GetComponent<Button>().onClick.AddListener(onClick);
        return made;
    }

    static List<Sprite> Sprites(string prefix, int count)
    {
        List<Sprite> sprites = new List<Sprite>();
        for (int i = 0; i < count; i++)
        {
            sprites.Add(new Sprite { name = prefix + i });
        }
        return sprites;
    }

    static List<MonoBehaviour> Behaviours()
    {
        List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        foreach (GameObject root in GameObject.sceneRoots.ToArray())
        {
            Collect(root.transform, behaviours);
        }
        return behaviours;
    }

    static void Collect(Transform transform, List<MonoBehaviour> behaviours)
    {
        // Only MonoBehaviour subclasses are taken, so Image, Button and Animator, which derive
        // from Behaviour, never get Awake, Start or Update calls.
        behaviours.AddRange(transform.gameObject.GetComponents<MonoBehaviour>());
        for (int i = 0; i < transform.childCount; i++)
        {
            Collect(transform.GetChild(i), behaviours);
        }
    }

    // The engine calls these by name, whether they are public or not.
    static void Call(MonoBehaviour behaviour, string message)
    {
        // A script without the method is skipped. An exception thrown inside the method reaches
        // the caller wrapped in a TargetInvocationException.
        MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (method != null)
        {
            method.Invoke(behaviour, null);
        }
    }
}
