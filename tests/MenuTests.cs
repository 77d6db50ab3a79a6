// One short test a job, each on the example's scene from empty PlayerPrefs, driven as a player
// does: buttons tapped by name, frames let pass, then the objects and the save read back.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The assembly attribute runs the tests one at a time, since they share the static scene roots,
/// the prefs, the ad singleton and Console.Out.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// Before each test, the prefs point at a temp file, ads are set to fill, and DeleteAll empties
    /// the prefs in memory, so every test starts from an empty save whatever an earlier run wrote
    /// to that file.
    /// </summary>
    public MenuTests()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "menus-tests-PlayerPrefs.txt"));
        Environment.SetEnvironmentVariable("ADMOB_NO_FILL", null);
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Finds the active SceneManager, so after a reload it reads the newest scene.
    /// </summary>
    static T Scene<T>() where T : Component
    {
        return GameObject.Find("SceneManager").GetComponent<T>();
    }

    static string Sprite(GameObject shown)
    {
        return shown.GetComponent<Image>().sprite.name;
    }

    /// <summary>
    /// Returns the names in list order, which is the order the tests expect the sets to be listed
    /// in.
    /// </summary>
    static List<string> Listed()
    {
        Transform view = Scene<IconHandler>().IconScrollView.transform;
        List<string> names = new List<string>();
        for (int i = 0; i < view.childCount; i++)
        {
            names.Add(view.GetChild(i).gameObject.name);
        }
        return names;
    }

    // Taps LootButton until an icon drops, owned already or new as asked, confirming other drops.
    static void DropIcon(bool owned)
    {
        // Every tap also runs a frame. A drop of the other kind is confirmed, so the save may gain
        // it before the wanted drop arrives, and 5000 taps bound the search.
        IconHandler icons = Scene<IconHandler>();
        for (int tap = 0; tap < 5000; tap++)
        {
            Engine.Click("LootButton");
            if (icons.AddToLootCanvas.activeSelf)
            {
                if (icons.AlreadyOwned2.activeSelf == owned)
                {
                    return;
                }
                Engine.Click("AddToLootButton2");
            }
        }
        Assert.Fail("no icon dropped");
    }

    [Fact]
    public void DisclaimerShowsUntilUnderstood()
    {
        Engine.Load();
        Assert.True(Scene<Disclaimer>().DisclaimerWindow.activeInHierarchy);
        Engine.Click("UnderstoodButton");
        // Find gives null once the window is inactive. Because it starts inactive after the
        // reload, the choice must have come through the saved prefs.
        Assert.Null(GameObject.Find("DisclaimerWindow"));
        Engine.Load();
        Assert.False(Scene<Disclaimer>().DisclaimerWindow.activeSelf);
    }

    [Fact]
    public void UpgradesOpenAndClose()
    {
        Engine.Load();
        Animations upgrades = Scene<Animations>();
        Engine.Click("UpgradesButton");
        Assert.True(upgrades.upgradesWindow.activeInHierarchy);
        Assert.True(upgrades.upgrades.enabled);
        Engine.Click("CloseUpgradesButton");
        Assert.False(upgrades.UpgradesCanvas.activeSelf || upgrades.upgradesWindow.activeSelf || upgrades.upgrades.enabled);
    }

    [Fact]
    public void SkinOpensInInspectWindow()
    {
        Engine.Load();
        // The window is hidden after Load, so Find cannot see it until a skin is tapped.
        Assert.Null(GameObject.Find("InspectWindow"));
        Engine.Click("Skin1");
        Assert.Equal("Skin1", Sprite(GameObject.Find("InspectImage")));
    }

    [Fact]
    public void WatchedAdGivesSixKeys()
    {
        Engine.Load();
        AdForKeys ads = Scene<AdForKeys>();
        Assert.False(ads.ADButton.interactable);
        // Runs 300 frames of 0.1 seconds before the button, which starts locked, is tapped.
        Engine.Wait(30);
        Engine.Click("ADButton");
        Engine.Click("YesButton");
        Assert.Equal(6, Scene<TestSave>().keys);
        Assert.False(ads.ADCanvas.activeSelf || ads.QuestionCanvas.activeSelf);
        Assert.False(ads.ADButton.interactable);
        // The reload reads back the keys that TestSave wrote to prefs on the frames after the
        // reward.
        Engine.Load();
        Assert.Equal(6, Scene<TestSave>().keys);
    }

    [Fact]
    public void AdDeclinedOrUnfilledGivesNoKeys()
    {
        Engine.Load();
        AdForKeys ads = Scene<AdForKeys>();
        Engine.Wait(30);
        Engine.Click("ADButton");
        Engine.Click("NoButton");
        Assert.False(ads.ADCanvas.activeSelf);
        // From here on, every loadInterstitial in the stub finds no fill, so accepting the ad
        // fails and gives no keys.
        Environment.SetEnvironmentVariable("ADMOB_NO_FILL", "1");
        Engine.Click("ADButton");
        Engine.Click("YesButton");
        Assert.True(ads.FailCanvas.activeInHierarchy);
        Assert.Equal(0, Scene<TestSave>().keys);
        Engine.Click("OkFailButton");
        Assert.False(ads.FailCanvas.activeSelf || ads.QuestionCanvas.activeSelf || ads.ADCanvas.activeSelf);
    }

    [Fact]
    public void AdManagerLoadsAnInterstitialAndShowsTheBanner()
    {
        Engine.Load();
        Assert.True(admob.Admob.Instance().isInterstitialReady());
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        // The stub's Debug.Log writes to Console, so capturing Console.Out catches the banner
        // line. The finally restores the console even if Click throws.
        Console.SetOut(output);
        try
        {
            Engine.Click("BannerButton");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("banner defaultBanner (Banner) shown at TOP_CENTER", output.ToString());
    }

    [Fact]
    public void ProfileCountsListedIcons()
    {
        // 78 flags match the 78 Icons, and only the first two are set, so Icon0 and Icon1 are
        // owned and the count reads 2 of 113.
        PlayerPrefs.SetString("IconSave3", "11" + new string('0', 76));
        Engine.Load();
        IconHandler icons = Scene<IconHandler>();
        Engine.Click("ProfileButton");
        Assert.True(icons.IconTab.activeSelf);
        Assert.Equal("2 / 113", icons.iconcounttext.text);
        Engine.Click("CloseProfileButton");
        Assert.False(icons.IconTab.activeSelf);
        Engine.Click("WhatsNewButton");
        Assert.True(icons.WhatsNewAnimator.enabled);
    }

    [Fact]
    public void LootedIconIsPaidListedAndSaved()
    {
        Engine.Load();
        IconHandler icons = Scene<IconHandler>();
        DropIcon(false);
        string dropped = icons.IconPanelView.transform.GetChild(0).gameObject.name;
        int essence = int.Parse(icons.RandomEssenceText.text.TrimStart('+'));
        // Essence starts at 0 on an empty save, so after the confirm it equals this drop's reward.
        Assert.InRange(essence, 70, 269);
        Engine.Click("AddToLootButton2");
        Assert.Equal(essence, Scene<TestSave>().Essence);
        Assert.Equal(new[] { dropped }, Listed());
        Engine.Load();
        Assert.Equal(essence, Scene<TestSave>().Essence);
        Assert.Equal(new[] { dropped }, Listed());
    }

    [Fact]
    public void DuplicateLootAfterANewIconListsNothingNew()
    {
        // Half of the 78 icons are owned, so both a new drop and an owned one come well within the
        // tap limit.
        PlayerPrefs.SetString("IconSave3", new string('1', 39) + new string('0', 39));
        Engine.Load();
        IconHandler icons = Scene<IconHandler>();
        DropIcon(false);
        Engine.Click("AddToLootButton2");
        DropIcon(true);
        List<string> listed = Listed();
        // An owned drop still pays RandomEssence, so the expected total is taken before the
        // confirm, while the list must stay unchanged.
        int essence = Scene<TestSave>().Essence + icons.RandomEssence;
        Engine.Click("AddToLootButton2");
        Assert.Equal(essence, Scene<TestSave>().Essence);
        Assert.Equal(listed, Listed());
        Engine.Click("ProfileButton");
        // The count equals the listed icons because no other set is saved in this test.
        Assert.Equal(listed.Count + " / 113", icons.iconcounttext.text);
    }

    [Fact]
    public void ChosenIconBecomesTheAvatar()
    {
        // Only index 5 is set, so Icon5 is the one icon owned.
        PlayerPrefs.SetString("IconSave3", "000001" + new string('0', 72));
        Engine.Load();
        IconHandler icons = Scene<IconHandler>();
        Engine.Click("ProfileButton");
        Engine.Click("Icon5");
        Assert.Equal("Icon5", Sprite(icons.UserIcon));
        Engine.Click("SetIconButton");
        Assert.Equal("Icon5", Sprite(icons.MainUserIcon));
        Engine.Load();
        Assert.Equal("Icon5", Sprite(Scene<IconHandler>().MainUserIcon));
    }

    [Fact]
    public void StartListsEverySavedSet()
    {
        Engine.Load();
        Assert.Equal("Hextech", Sprite(Scene<IconHandler>().MainUserIcon));
        Assert.Equal("Hextech", Sprite(Scene<IconHandler>().UserIcon));
        // Index 1 of IconSave3 gives Icon1 and index 2 of UltimateIconsArray gives Ultimate2. The
        // blood moon and jungler sets are listed whole, and giveGold adds the Gold rank icon.
        PlayerPrefs.SetString("IconSave3", "01" + new string('0', 76));
        PlayerPrefs.SetString("ultimateUnlockedArray2", "1000");
        PlayerPrefs.SetString("UltimateIconsArray", "001" + new string('0', 16));
        PlayerPrefs.SetInt("SaveBloodMoon", 1);
        PlayerPrefs.SetInt("SaveJunglers", 1);
        PlayerPrefs.SetInt("giveGold", 1);
        Engine.Load();
        Assert.Equal(new[] { "Icon1", "Ultimate2", "BloodMoon0", "BloodMoon1", "BloodMoon2",
            "Jungler0", "Jungler1", "Jungler2", "Jungler3", "Jungler4", "Jungler5", "Gold" }, Listed());
    }

    // Rank wins over jungler, jungler over blood moon, blood moon over ultimate or plain.
    [Theory]
    [InlineData("", "Icon2")]
    [InlineData("isUltimate", "Ultimate2")]
    [InlineData("isUltimate isBloodMoon", "BloodMoon2")]
    [InlineData("isBloodMoon isJungler", "Jungler2")]
    [InlineData("isJungler isRankIcon", "Gold")]
    public void SavedFlagsDecideTheAvatarAtStart(string flags, string avatar)
    {
        // Every expected avatar is the index-2 entry of its set: Icons[2] is Icon2, and
        // RankIcons[2] is Gold, since Load adds Bronze, Silver, Gold in that order.
        PlayerPrefs.SetInt("giveBronze", 1);
        PlayerPrefs.SetInt("savedIcon1", 2);
        foreach (string flag in flags.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            PlayerPrefs.SetInt(flag, 1);
        }
        Engine.Load();
        Assert.Equal(avatar, Sprite(Scene<IconHandler>().MainUserIcon));
        Assert.Equal(avatar, Sprite(Scene<IconHandler>().UserIcon));
    }

    [Theory]
    [InlineData(7500, "BloodMoonButton", 0)]
    [InlineData(7501, "BloodMoonButton", 3)]
    [InlineData(13500, "JunglersButton", 0)]
    [InlineData(13501, "JunglersButton", 6)]
    public void OwnedSetsSpawnOnlyAboveTheirEssence(int essence, string button, int spawned)
    {
        // The limits fall exactly on 7500 and 13500. At that essence nothing spawns, and one more
        // adds the whole set of 3 or 6 to the list.
        PlayerPrefs.SetInt("SaveBloodMoon", 1);
        PlayerPrefs.SetInt("SaveJunglers", 1);
        PlayerPrefs.SetInt("Essence", essence);
        Engine.Load();
        int listed = Listed().Count;
        Engine.Click("ProfileButton");
        Engine.Click(button);
        Assert.Equal(listed + spawned, Listed().Count);
    }
}
