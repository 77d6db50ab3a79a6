using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The methods index the sprite lists with fixed bounds (78 for Icons, 19 for UltimateIcons, 3 for
/// BloodMoon, 6 for Junglers, 7 for RankIcons), so each list must hold at least that many entries
/// or the List indexer throws.
/// </summary>
public class IconHandler : MonoBehaviour
{
    /// <summary>
    /// UserIcon shows a clicked icon at once; MainUserIcon changes only in Start and SetUserIcon.
    /// </summary>
    public GameObject UserIcon;
    public GameObject MainUserIcon;
    /// <summary>
    /// Parent of one button per owned icon; OpenProfile counts its direct children.
    /// </summary>
    public GameObject IconScrollView;
    public GameObject IconPrefab;
    public GameObject IconBorderPrefab;
    public GameObject IconTab;
    public GameObject AlreadyOwned2;
    public GameObject AddToLootButton2;
    public GameObject AddToLootCanvas;
    /// <summary>
    /// Loot preview parents: AfterAddToLoot places the drawn icon and its border here until
    /// AddIconToLoot moves or destroys them.
    /// </summary>
    public GameObject IconPanelView;
    public GameObject IconBorderPanelView;
    public Sprite IconSprite;
    /// <summary>
    /// Normal icons; index i here matches iconSave[i].
    /// </summary>
    public List<Sprite> Icons = new List<Sprite>();
    /// <summary>
    /// Ownership flag per normal icon, loaded from the IconSave3 key with 78 false entries as the
    /// default and written back by Update each frame.
    /// </summary>
    public bool[] iconSave;
    public int counter;
    public GameObject IconImage;
    /// <summary>
    /// Last icon button instantiated by any method; AddIconToLoot relies on it still being the icon
    /// created by AfterAddToLoot.
    /// </summary>
    public GameObject iconObject;
    /// <summary>
    /// Last border object instantiated; AddIconToLoot destroys it, so it must still be the preview
    /// border from AfterAddToLoot.
    /// </summary>
    public GameObject LOOTIcon;
    public Animator IconAnimator;
    public Animator WhatsNewAnimator;
    /// <summary>
    /// Weighted table for AfterAddToLoot: of its 22 entries, 0 appears 3 times, 1 eight times, 2
    /// three times and 3 eight times, so an icon draw (case 0) comes up with chance 3/22, about 14
    /// percent.
    /// </summary>
    public int[] chanceForIcon = new int[] { 0, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 2, 2, 2, 3, 3, 3, 3, 3, 3, 3, 3 };
    /// <summary>
    /// Value drawn from chanceForIcon; AddIconToLoot pays essence and files the icon only when it
    /// is 0.
    /// </summary>
    public int dropchanceIcon;
    public int iconID;
    public Text iconTextName;
    public Text raritytext2;
    /// <summary>
    /// True when the last icon draw was new to the player; AddIconToLoot keeps the icon if true and
    /// destroys it if false.
    /// </summary>
    public bool notUnlocked;
    public List<Sprite> IconBorderList = new List<Sprite>();
    public List<Sprite> UltimateIcons = new List<Sprite>();
    public List<Sprite> HextechSprite = new List<Sprite>();
    /// <summary>
    /// Owned icons across all categories, summed in Start on top of the field's serialized starting
    /// value; zero selects the HextechSprite placeholder.
    /// </summary>
    public int IconCount;
    /// <summary>
    /// Index of the chosen icon inside whichever list the category flags select, not an index
    /// across all lists.
    /// </summary>
    public int savedIcon;
    public Text iconcounttext;
    public int HaveSetIcon;
    /// <summary>
    /// Category flags (0 or 1) for the chosen icon, together with isBloodMoon, isJungler and
    /// isRankIcon; each click handler sets at most one of them, and in Start and SetUserIcon later
    /// checks override earlier ones.
    /// </summary>
    public int isUltimate;
    public int RandomEssence;
    /// <summary>
    /// Shown only during an icon draw in AfterAddToLoot and hidden again when AddIconToLoot pays
    /// the bonus.
    /// </summary>
    public GameObject RandomEssenceObject;
    /// <summary>
    /// Inside this class the name SceneManager refers to this field, not the
    /// UnityEngine.SceneManagement type; SpawnBloodMoon and SpawnJunglers reach TestSave through
    /// it, while Start and AddIconToLoot find the object by name.
    /// </summary>
    public GameObject SceneManager;
    public Text RandomEssenceText;
    public int IconCounter;
    public int SaveBloodMoon;
    public List<Sprite> BloodMoon = new List<Sprite>();
    public int SaveJunglers;
    public List<Sprite> Junglers = new List<Sprite>();
    public int SaveAnnie;
    public List<Sprite> RankIcons = new List<Sprite>();
    public int isBloodMoon;
    public int isJungler;
    public int isRankIcon;
    /// <summary>
    /// Rank icon ownership, 1 meaning owned; giveBronze through giveChall map in order to
    /// RankIcons[0] through RankIcons[6].
    /// </summary>
    public int giveBronze;
    public int giveSilver;
    public int giveGold;
    public int givePlat;
    public int giveDia;
    public int giveMaster;
    public int giveChall;

    void Start()
    {
        // Keep the profile tab, loot notices and essence display hidden and both animators stopped
        // until OpenProfile, AfterAddToLoot or WhatsNewAnim turn them on.
        IconTab.SetActive(false);
        AlreadyOwned2.SetActive(false);
        IconAnimator.enabled = false;
        // A missing key yields 78 false entries, meaning no normal icon is owned.
        iconSave = PlayerPrefsX.GetBoolArray("IconSave3", false, 78);
        savedIcon = PlayerPrefs.GetInt("savedIcon1", 0);
        AddToLootButton2.SetActive(false);
        WhatsNewAnimator.enabled = false;
        AddToLootCanvas.SetActive(false);
        SaveBloodMoon = PlayerPrefs.GetInt("SaveBloodMoon", 0);
        SaveJunglers = PlayerPrefs.GetInt("SaveJunglers", 0);
        SaveAnnie = PlayerPrefs.GetInt("SaveAnnie", 0);
        // TestSave on the object named SceneManager holds ultimate ownership and Essence;
        // GameObject.Find returns null when no active object has that name, and the GetComponent
        // call would then throw.
        GameObject inventoryObject = GameObject.Find("SceneManager");
        TestSave inventoryTest = inventoryObject.GetComponent<TestSave>();
        // The rank icon buttons below read the give* flags from the IconHandler found on that
        // object.
        IconHandler iconHandler = inventoryObject.GetComponent<IconHandler>();
        giveBronze = PlayerPrefs.GetInt("giveBronze", 0);
        giveSilver = PlayerPrefs.GetInt("giveSilver", 0);
        giveGold = PlayerPrefs.GetInt("giveGold", 0);
        givePlat = PlayerPrefs.GetInt("givePlat", 0);
        giveDia = PlayerPrefs.GetInt("giveDia", 0);
        giveMaster = PlayerPrefs.GetInt("giveMaster", 0);
        giveChall = PlayerPrefs.GetInt("giveChall", 0);

        isUltimate = PlayerPrefs.GetInt("isUltimate", 0);
        isBloodMoon = PlayerPrefs.GetInt("isBloodMoon", 0);
        isJungler = PlayerPrefs.GetInt("isJungler", 0);
        isRankIcon = PlayerPrefs.GetInt("isRankIcon", 0);
        RandomEssenceObject.SetActive(false);

        // Sum owned icons: each owned rank tier adds 1.
        if (giveBronze == 1)
        {
            IconCount = IconCount + 1;
        }
        if (giveSilver == 1)
        {
            IconCount = IconCount + 1;
        }
        if (giveGold == 1)
        {
            IconCount = IconCount + 1;
        }
        if (givePlat == 1)
        {
            IconCount = IconCount + 1;
        }
        if (giveDia == 1)
        {
            IconCount = IconCount + 1;
        }
        if (giveMaster == 1)
        {
            IconCount = IconCount + 1;
        }
        if (giveChall == 1)
        {
            IconCount = IconCount + 1;
        }
        // The four ultimateUnlockedArray2 entries add 4, 3, 1 and 11 icons, 19 in total, the same
        // count the UltimateIcons loop below walks; with all four set and nothing else owned,
        // IconCount rises by 19.
        if (inventoryTest.ultimateUnlockedArray2[0])
        {
            IconCount = IconCount + 4;
        }
        if (inventoryTest.ultimateUnlockedArray2[1])
        {
            IconCount = IconCount + 3;
        }
        if (inventoryTest.ultimateUnlockedArray2[2])
        {
            IconCount = IconCount + 1;
        }
        if (inventoryTest.ultimateUnlockedArray2[3])
        {
            IconCount = IconCount + 11;
        }
        // Owning the BloodMoon set adds its 3 icons, and owning the Junglers set adds its 6.
        if (SaveBloodMoon == 1)
        {
            IconCount = IconCount + 3;
        }
        if (SaveJunglers == 1)
        {
            IconCount = IconCount + 6;
        }
        // Each true flag in the stored IconSave3 array adds one; e.g. 5 owned normal icons plus
        // Bronze and the BloodMoon set give 5 + 1 + 3 = 9.
        for (int i = 0; i < 78; i++)
        {
            if (PlayerPrefsX.GetBoolArray("IconSave3", false, 78)[i] == true)
            {
                IconCount++;
            }
        }
        // The saved choice is shown and the collection built only when at least one icon is owned;
        // savedIcon indexes the list the flags choose.
        if (IconCount > 0)
        {
            if (isUltimate == 0)
            {
                MainUserIcon.GetComponent<Image>().sprite = Icons[savedIcon];
                UserIcon.GetComponent<Image>().sprite = Icons[savedIcon];
            }
            if (isUltimate == 1)
            {
                MainUserIcon.GetComponent<Image>().sprite = UltimateIcons[savedIcon];
                UserIcon.GetComponent<Image>().sprite = UltimateIcons[savedIcon];
            }
            // Checked after the Icons/UltimateIcons pick, so a set BloodMoon, Jungler or rank flag
            // overwrites it; with several set, the rank flag wins because it is checked last.
            if (isBloodMoon == 1)
            {
                MainUserIcon.GetComponent<Image>().sprite = BloodMoon[savedIcon];
                UserIcon.GetComponent<Image>().sprite = BloodMoon[savedIcon];
            }
            if (isJungler == 1)
            {
                MainUserIcon.GetComponent<Image>().sprite = Junglers[savedIcon];
                UserIcon.GetComponent<Image>().sprite = Junglers[savedIcon];
            }
            if (isRankIcon == 1)
            {
                MainUserIcon.GetComponent<Image>().sprite = RankIcons[savedIcon];
                UserIcon.GetComponent<Image>().sprite = RankIcons[savedIcon];
            }
            // One button per owned normal icon: the icon sprite, a border child from
            // IconBorderList[0] offset by (-16, 10), and a click listener.
            for (int i = 0; i < 78; i++)
            {
                if (PlayerPrefsX.GetBoolArray("IconSave3", false, 78)[i] == true)
                {
                    IconSprite = Icons[i];
                    string skinName = IconSprite.name;
                    iconObject = Instantiate(IconPrefab) as GameObject;
                    iconObject.name = skinName;
                    iconObject.GetComponent<SpriteRenderer>().sprite = IconSprite;
                    iconObject.GetComponent<Image>().sprite = IconSprite;
                    iconObject.transform.SetParent(IconScrollView.transform);
                    iconObject.transform.localScale = new Vector2(1, 1);
                    IconSprite = IconBorderList[0];
                    string skinNameT = IconSprite.name;
                    LOOTIcon = Instantiate(IconBorderPrefab) as GameObject;
                    LOOTIcon.name = skinNameT;
                    LOOTIcon.GetComponent<SpriteRenderer>().sprite = IconSprite;
                    LOOTIcon.GetComponent<Image>().sprite = IconSprite;
                    LOOTIcon.transform.SetParent(iconObject.transform);
                    LOOTIcon.transform.localScale = new Vector2(1, 1);
                    LOOTIcon.transform.localPosition = new Vector2(-16, 10);
                    // skinName is declared inside the loop, so each closure captures its own name,
                    // and the handler looks the sprite up again by that name.
                    iconObject.GetComponent<Button>().onClick.AddListener(delegate { OnButtonClick(skinName); });
                }
            }
            // Ultimate buttons use TestSave.UltimateIconsArray for ownership of each icon, not the
            // four group flags counted above, and send clicks to OnButtonClick2.
            for (int i = 0; i < 19; i++)
            {
                if (inventoryTest.UltimateIconsArray[i] == true)
                {
                    IconSprite = UltimateIcons[i];
                    string skinName2 = IconSprite.name;
                    iconObject = Instantiate(IconPrefab) as GameObject;
                    iconObject.name = skinName2;
                    iconObject.GetComponent<SpriteRenderer>().sprite = IconSprite;
                    iconObject.GetComponent<Image>().sprite = IconSprite;
                    iconObject.transform.SetParent(IconScrollView.transform);
                    iconObject.transform.localScale = new Vector2(1, 1);
                    IconSprite = IconBorderList[0];
                    string skinNameT2 = IconSprite.name;
                    LOOTIcon = Instantiate(IconBorderPrefab) as GameObject;
                    LOOTIcon.name = skinNameT2;
                    LOOTIcon.GetComponent<SpriteRenderer>().sprite = IconSprite;
                    LOOTIcon.GetComponent<Image>().sprite = IconSprite;
                    LOOTIcon.transform.SetParent(iconObject.transform);
                    LOOTIcon.transform.localScale = new Vector2(1, 1);
                    LOOTIcon.transform.localPosition = new Vector2(-16, 10);
                    iconObject.GetComponent<Button>().onClick.AddListener(delegate { OnButtonClick2(skinName2); });
                }
            }
            // The ownership test sits inside the loop, so all three BloodMoon buttons are built or
            // none; clicks go to OnButtonClick3.
            for (int i = 0; i < 3; i++)
            {
                if (SaveBloodMoon == 1)
                {
                    IconSprite = BloodMoon[i];
                    string skinName3 = IconSprite.name;
                    iconObject = Instantiate(IconPrefab) as GameObject;
                    iconObject.name = skinName3;
                    iconObject.GetComponent<SpriteRenderer>().sprite = IconSprite;
                    iconObject.GetComponent<Image>().sprite = IconSprite;
                    iconObject.transform.SetParent(IconScrollView.transform);
                    iconObject.transform.localScale = new Vector2(1, 1);
                    IconSprite = IconBorderList[0];
                    string skinNameT3 = IconSprite.name;
                    LOOTIcon = Instantiate(IconBorderPrefab) as GameObject;
                    LOOTIcon.name = skinNameT3;
                    LOOTIcon.GetComponent<SpriteRenderer>().sprite = IconSprite;
                    LOOTIcon.GetComponent<Image>().sprite = IconSprite;
                    LOOTIcon.transform.SetParent(iconObject.transform);
                    LOOTIcon.transform.localScale = new Vector2(1, 1);
                    LOOTIcon.transform.localPosition = new Vector2(-16, 10);
                    iconObject.GetComponent<Button>().onClick.AddListener(delegate { OnButtonClick3(skinName3); });
                }
            }
            // The same all-or-none rule applies to the six jungler buttons, handled by
            // OnButtonClick4.
            for (int i = 0; i < 6; i++)
            {
                if (SaveJunglers == 1)
                {
                    IconSprite = Junglers[i];
                    string skinName4 = IconSprite.name;
                    iconObject = Instantiate(IconPrefab) as GameObject;
                    iconObject.name = skinName4;
                    iconObject.GetComponent<SpriteRenderer>().sprite = IconSprite;
                    iconObject.GetComponent<Image>().sprite = IconSprite;
                    iconObject.transform.SetParent(IconScrollView.transform);
                    iconObject.transform.localScale = new Vector2(1, 1);
                    IconSprite = IconBorderList[0];
                    string skinNameT4 = IconSprite.name;
                    LOOTIcon = Instantiate(IconBorderPrefab) as GameObject;
                    LOOTIcon.name = skinNameT4;
                    LOOTIcon.GetComponent<SpriteRenderer>().sprite = IconSprite;
                    LOOTIcon.GetComponent<Image>().sprite = IconSprite;
                    LOOTIcon.transform.SetParent(iconObject.transform);
                    LOOTIcon.transform.localScale = new Vector2(1, 1);
                    LOOTIcon.transform.localPosition = new Vector2(-16, 10);
                    iconObject.GetComponent<Button>().onClick.AddListener(delegate { OnButtonClick4(skinName4); });
                }
            }
            // Each owned rank tier adds its RankIcons entry; every rank button goes to
            // OnButtonClick5, which finds the index by sprite name.
            if (iconHandler.giveBronze == 1)
            {
                IconSprite = RankIcons[0];
                string skinName5 = IconSprite.name;
                iconObject = Instantiate(IconPrefab) as GameObject;
                iconObject.name = skinName5;
                iconObject.GetComponent<SpriteRenderer>().sprite = IconSprite;
                iconObject.GetComponent<Image>().sprite = IconSprite;
                iconObject.transform.SetParent(IconScrollView.transform);
                iconObject.transform.localScale = new Vector2(1, 1);
                IconSprite = IconBorderList[0];
                string skinNameT5 = IconSprite.name;
                LOOTIcon = Instantiate(IconBorderPrefab) as GameObject;
                LOOTIcon.name = skinNameT5;
                LOOTIcon.GetComponent<SpriteRenderer>().sprite = IconSprite;
                LOOTIcon.GetComponent<Image>().sprite = IconSprite;
                LOOTIcon.transform.SetParent(iconObject.transform);
                LOOTIcon.transform.localScale = new Vector2(1, 1);
                LOOTIcon.transform.localPosition = new Vector2(-16, 10);
                iconObject.GetComponent<Button>().onClick.AddListener(delegate { OnButtonClick5(skinName5); });
            }
            if (iconHandler.giveSilver == 1)
            {
                IconSprite = RankIcons[1];
                string skinName5 = IconSprite.name;
                iconObject = Instantiate(IconPrefab) as GameObject;
                iconObject.name = skinName5;
                iconObject.GetComponent<SpriteRenderer>().sprite = IconSprite;
                iconObject.GetComponent<Image>().sprite = IconSprite;
                iconObject.transform.SetParent(IconScrollView.transform);
                iconObject.transform.localScale = new Vector2(1, 1);
                IconSprite = IconBorderList[0];
                string skinNameT5 = IconSprite.name;
                LOOTIcon = Instantiate(IconBorderPrefab) as GameObject;
                LOOTIcon.name = skinNameT5;
                LOOTIcon.GetComponent<SpriteRenderer>().sprite = IconSprite;
                LOOTIcon.GetComponent<Image>().sprite = IconSprite;
                LOOTIcon.transform.SetParent(iconObject.transform);
                LOOTIcon.transform.localScale = new Vector2(1, 1);
                LOOTIcon.transform.localPosition = new Vector2(-16, 10);
                iconObject.GetComponent<Button>().onClick.AddListener(delegate { OnButtonClick5(skinName5); });
            }
            if (iconHandler.giveGold == 1)
            {
                IconSprite = RankIcons[2];
                string skinName5 = IconSprite.name;
                iconObject = Instantiate(IconPrefab) as GameObject;
                iconObject.name = skinName5;
                iconObject.GetComponent<SpriteRenderer>().sprite = IconSprite;
                iconObject.GetComponent<Image>().sprite = IconSprite;
                iconObject.transform.SetParent(IconScrollView.transform);
                iconObject.transform.localScale = new Vector2(1, 1);
                IconSprite = IconBorderList[0];
                string skinNameT5 = IconSprite.name;
                LOOTIcon = Instantiate(IconBorderPrefab) as GameObject;
                LOOTIcon.name = skinNameT5;
                LOOTIcon.GetComponent<SpriteRenderer>().sprite = IconSprite;
                LOOTIcon.GetComponent<Image>().sprite = IconSprite;
                LOOTIcon.transform.SetParent(iconObject.transform);
                LOOTIcon.transform.localScale = new Vector2(1, 1);
                LOOTIcon.transform.localPosition = new Vector2(-16, 10);
                iconObject.GetComponent<Button>().onClick.AddListener(delegate { OnButtonClick5(skinName5); });
            }
            if (iconHandler.givePlat == 1)
            {
                IconSprite = RankIcons[3];
                string skinName5 = IconSprite.name;
                iconObject = Instantiate(IconPrefab) as GameObject;
                iconObject.name = skinName5;
                iconObject.GetComponent<SpriteRenderer>().sprite = IconSprite;
                iconObject.GetComponent<Image>().sprite = IconSprite;
                iconObject.transform.SetParent(IconScrollView.transform);
                iconObject.transform.localScale = new Vector2(1, 1);
                IconSprite = IconBorderList[0];
                string skinNameT5 = IconSprite.name;
                LOOTIcon = Instantiate(IconBorderPrefab) as GameObject;
                LOOTIcon.name = skinNameT5;
                LOOTIcon.GetComponent<SpriteRenderer>().sprite = IconSprite;
                LOOTIcon.GetComponent<Image>().sprite = IconSprite;
                LOOTIcon.transform.SetParent(iconObject.transform);
                LOOTIcon.transform.localScale = new Vector2(1, 1);
                LOOTIcon.transform.localPosition = new Vector2(-16, 10);
                iconObject.GetComponent<Button>().onClick.AddListener(delegate { OnButtonClick5(skinName5); });
            }
            if (iconHandler.giveDia == 1)
            {
                IconSprite = RankIcons[4];
                string skinName5 = IconSprite.name;
                iconObject = Instantiate(IconPrefab) as GameObject;
                iconObject.name = skinName5;
                iconObject.GetComponent<SpriteRenderer>().sprite = IconSprite;
                iconObject.GetComponent<Image>().sprite = IconSprite;
                iconObject.transform.SetParent(IconScrollView.transform);
                iconObject.transform.localScale = new Vector2(1, 1);
                IconSprite = IconBorderList[0];
                string skinNameT5 = IconSprite.name;
                LOOTIcon = Instantiate(IconBorderPrefab) as GameObject;
                LOOTIcon.name = skinNameT5;
                LOOTIcon.GetComponent<SpriteRenderer>().sprite = IconSprite;
                LOOTIcon.GetComponent<Image>().sprite = IconSprite;
                LOOTIcon.transform.SetParent(iconObject.transform);
                LOOTIcon.transform.localScale = new Vector2(1, 1);
                LOOTIcon.transform.localPosition = new Vector2(-16, 10);
                iconObject.GetComponent<Button>().onClick.AddListener(delegate { OnButtonClick5(skinName5); });
            }
            if (iconHandler.giveMaster == 1)
            {
                IconSprite = RankIcons[5];
                string skinName5 = IconSprite.name;
                iconObject = Instantiate(IconPrefab) as GameObject;
                iconObject.name = skinName5;
                iconObject.GetComponent<SpriteRenderer>().sprite = IconSprite;
                iconObject.GetComponent<Image>().sprite = IconSprite;
                iconObject.transform.SetParent(IconScrollView.transform);
                iconObject.transform.localScale = new Vector2(1, 1);
                IconSprite = IconBorderList[0];
                string skinNameT5 = IconSprite.name;
                LOOTIcon = Instantiate(IconBorderPrefab) as GameObject;
                LOOTIcon.name = skinNameT5;
                LOOTIcon.GetComponent<SpriteRenderer>().sprite = IconSprite;
                LOOTIcon.GetComponent<Image>().sprite = IconSprite;
                LOOTIcon.transform.SetParent(iconObject.transform);
                LOOTIcon.transform.localScale = new Vector2(1, 1);
                LOOTIcon.transform.localPosition = new Vector2(-16, 10);
                iconObject.GetComponent<Button>().onClick.AddListener(delegate { OnButtonClick5(skinName5); });
            }
            if (iconHandler.giveChall == 1)
            {
                IconSprite = RankIcons[6];
                string skinName5 = IconSprite.name;
                iconObject = Instantiate(IconPrefab) as GameObject;
                iconObject.name = skinName5;
                iconObject.GetComponent<SpriteRenderer>().sprite = IconSprite;
                iconObject.GetComponent<Image>().sprite = IconSprite;
                iconObject.transform.SetParent(IconScrollView.transform);
                iconObject.transform.localScale = new Vector2(1, 1);
                IconSprite = IconBorderList[0];
                string skinNameT5 = IconSprite.name;
                LOOTIcon = Instantiate(IconBorderPrefab) as GameObject;
                LOOTIcon.name = skinNameT5;
                LOOTIcon.GetComponent<SpriteRenderer>().sprite = IconSprite;
                LOOTIcon.GetComponent<Image>().sprite = IconSprite;
                LOOTIcon.transform.SetParent(iconObject.transform);
                LOOTIcon.transform.localScale = new Vector2(1, 1);
                LOOTIcon.transform.localPosition = new Vector2(-16, 10);
                iconObject.GetComponent<Button>().onClick.AddListener(delegate { OnButtonClick5(skinName5); });
            }
        }


        // With nothing owned, both icon images show HextechSprite[0] and no buttons are built.
        if (IconCount == 0)
        {
            MainUserIcon.GetComponent<Image>().sprite = HextechSprite[0];
            UserIcon.GetComponent<Image>().sprite = HextechSprite[0];
        }
    }

    /// <summary>
    /// Writes ownership state to PlayerPrefs and flushes it to disk every frame, so any change to
    /// iconSave, SaveBloodMoon, SaveJunglers, SaveAnnie or the give* flags is stored by the next
    /// frame; the chosen icon and the category flags are saved only by SetUserIcon.
    /// </summary>
    void Update()
    {
        PlayerPrefsX.SetBoolArray("IconSave3", iconSave);
        PlayerPrefs.SetInt("SaveBloodMoon", SaveBloodMoon);
        PlayerPrefs.SetInt("SaveJunglers", SaveJunglers);
        PlayerPrefs.SetInt("giveBronze", giveBronze);
        PlayerPrefs.SetInt("giveSilver", giveSilver);
        PlayerPrefs.SetInt("giveGold", giveGold);
        PlayerPrefs.SetInt("givePlat", givePlat);
        PlayerPrefs.SetInt("giveDia", giveDia);
        PlayerPrefs.SetInt("giveMaster", giveMaster);
        PlayerPrefs.SetInt("giveChall", giveChall);

        PlayerPrefs.SetInt("SaveAnnie", SaveAnnie);
        PlayerPrefs.Save();
    }


    /// <summary>
    /// Adds the three BloodMoon buttons when SaveBloodMoon is already 1 and TestSave.Essence
    /// exceeds 7500; it neither sets SaveBloodMoon nor spends Essence, and each call adds another
    /// three buttons. An Essence of exactly 7500 builds nothing.
    /// </summary>
    public void SpawnBloodMoon()
    {
        TestSave inventoryTest = SceneManager.GetComponent<TestSave>();

        if (SaveBloodMoon == 1)
        {
            if (inventoryTest.Essence > 7500)
            {
                for (int i = 0; i < 3; i++)
                {
                    // Essence does not change inside the loop, so this repeats the outer test and
                    // all three buttons are built together.
                    if (inventoryTest.Essence > 7500)
                    {
                        IconSprite = BloodMoon[i];
                        string skinName6 = IconSprite.name;
                        iconObject = Instantiate(IconPrefab) as GameObject;
                        iconObject.name = skinName6;
                        iconObject.GetComponent<SpriteRenderer>().sprite = IconSprite;
                        iconObject.GetComponent<Image>().sprite = IconSprite;
                        iconObject.transform.SetParent(IconScrollView.transform);
                        iconObject.transform.localScale = new Vector2(1, 1);
                        IconSprite = IconBorderList[0];
                        string skinNameT = IconSprite.name;
                        LOOTIcon = Instantiate(IconBorderPrefab) as GameObject;
                        LOOTIcon.name = skinNameT;
                        LOOTIcon.GetComponent<SpriteRenderer>().sprite = IconSprite;
                        LOOTIcon.GetComponent<Image>().sprite = IconSprite;
                        LOOTIcon.transform.SetParent(iconObject.transform);
                        LOOTIcon.transform.localScale = new Vector2(1, 1);
                        LOOTIcon.transform.localPosition = new Vector2(-16, 10);
                        // Clicks go to OnButtonClick6, which has the same effect as
                        // OnButtonClick3.
                        iconObject.GetComponent<Button>().onClick.AddListener(delegate { OnButtonClick6(skinName6); });
                    }
                }
            }
        }
    }
    /// <summary>
    /// Works like SpawnBloodMoon for the six jungler icons, with a threshold of Essence above 13500
    /// and clicks sent to OnButtonClick7; an Essence of exactly 13500 builds nothing.
    /// </summary>
    public void SpawnJunglers()
    {
        TestSave inventoryTest = SceneManager.GetComponent<TestSave>();

        if (SaveJunglers == 1)
        {

            for (int i = 0; i < 6; i++)
            {
                if (inventoryTest.Essence > 13500)
                {
                    IconSprite = Junglers[i];
                    string skinName7 = IconSprite.name;
                    iconObject = Instantiate(IconPrefab) as GameObject;
                    iconObject.name = skinName7;
                    iconObject.GetComponent<SpriteRenderer>().sprite = IconSprite;
                    iconObject.GetComponent<Image>().sprite = IconSprite;
                    iconObject.transform.SetParent(IconScrollView.transform);
                    iconObject.transform.localScale = new Vector2(1, 1);
                    IconSprite = IconBorderList[0];
                    string skinNameT = IconSprite.name;
                    LOOTIcon = Instantiate(IconBorderPrefab) as GameObject;
                    LOOTIcon.name = skinNameT;
                    LOOTIcon.GetComponent<SpriteRenderer>().sprite = IconSprite;
                    LOOTIcon.GetComponent<Image>().sprite = IconSprite;
                    LOOTIcon.transform.SetParent(iconObject.transform);
                    LOOTIcon.transform.localScale = new Vector2(1, 1);
                    LOOTIcon.transform.localPosition = new Vector2(-16, 10);
                    iconObject.GetComponent<Button>().onClick.AddListener(delegate { OnButtonClick7(skinName7); });
                }
            }
        }
    }



    /// <summary>
    /// Counts direct children of IconScrollView, one per button, because borders are children of
    /// the buttons; 113 equals the list sizes walked elsewhere, 78 + 19 + 3 + 6 + 7.
    /// </summary>
    public void OpenProfile()
    {
        iconcounttext.text = IconScrollView.transform.childCount + " / 113";
        IconTab.SetActive(true);
        IconAnimator.enabled = true;
        Debug.Log(IconScrollView.transform.childCount);
    }
    /// <summary>
    /// Reverses OpenProfile by disabling IconAnimator and hiding the tab, then asks the animator
    /// for the ProfilePanel state on layer 0.
    /// </summary>
    public void CloseProfile()
    {
        IconAnimator.enabled = false;
        IconTab.SetActive(false);
        IconAnimator.Play("ProfilePanel", 0, -1);
    }
    /// <summary>
    /// Turns on WhatsNewAnimator, which Start left disabled.
    /// </summary>
    public void WhatsNewAnim()
    {
        WhatsNewAnimator.enabled = true;
    }
    /// <summary>
    /// Draws one loot result from chanceForIcon, and only a 0 does more than log. For 0 it previews
    /// a random normal icon and its border in the loot panels, rolls an essence bonus, and marks
    /// the icon owned in iconSave. It leaves iconObject, LOOTIcon, notUnlocked and RandomEssence
    /// for AddIconToLoot.
    /// </summary>
    public void AfterAddToLoot()
    {
        // Random.Range with int arguments excludes the upper bound, so the index runs from 0 to 21
        // and covers every entry.
        dropchanceIcon = chanceForIcon[UnityEngine.Random.Range(0, chanceForIcon.Length)];
        switch (dropchanceIcon)
        {
            case 0:
                // Any of the 78 normal icons, owned or not, with equal chance.
                iconID = UnityEngine.Random.Range(0, 78);
                IconSprite = Icons[iconID];
                string skinName = IconSprite.name;
                iconObject = Instantiate(IconPrefab) as GameObject;
                iconObject.name = skinName;
                iconObject.GetComponent<SpriteRenderer>().sprite = IconSprite;
                iconObject.GetComponent<Image>().sprite = IconSprite;
                // Icon, border and rarity text start at alpha 0.01 and cross-fade to 1 over 1.5 s,
                // 2 s and 2.5 s, so they finish fading in in that order.
                iconObject.GetComponent<CanvasRenderer>().SetAlpha(0.01f);
                iconObject.transform.SetParent(IconPanelView.transform);
                iconObject.transform.localScale = new Vector2(1, 1);
                Sprite borderIconSprite = IconBorderList[0];
                string skinNameT = borderIconSprite.name;
                LOOTIcon = Instantiate(IconBorderPrefab) as GameObject;
                LOOTIcon.name = skinNameT;
                LOOTIcon.GetComponent<SpriteRenderer>().sprite = borderIconSprite;
                LOOTIcon.GetComponent<Image>().sprite = borderIconSprite;
                LOOTIcon.GetComponent<CanvasRenderer>().SetAlpha(0.01f);
                LOOTIcon.GetComponent<Image>().CrossFadeAlpha(1, 2f, false);
                LOOTIcon.transform.localPosition = new Vector2(1, 1);
                LOOTIcon.transform.SetParent(IconBorderPanelView.transform);
                LOOTIcon.transform.localScale = new Vector2(1, 1);
                iconObject.GetComponent<Image>().CrossFadeAlpha(1, 1.5f, false);
                raritytext2.GetComponent<CanvasRenderer>().SetAlpha(0.01f);
                raritytext2.CrossFadeAlpha(1, 2.5f, false);
                raritytext2.text = "Icon";
                // Integer from 70 to 269, paid into TestSave.Essence only when AddIconToLoot runs.
                RandomEssence = UnityEngine.Random.Range(70, 270);
                RandomEssenceObject.SetActive(true);
                RandomEssenceText.text = "+" + RandomEssence;
                // Only a newly unlocked icon sets notUnlocked. An owned one shows the "already
                // owned" notice instead and clears it.
                if (iconSave[iconID] == false)
                {
                    // Ownership is recorded at draw time, before AddIconToLoot, and Update stores
                    // it on the next frame.
                    iconSave[iconID] = true;
                    notUnlocked = true;
                    if (IconCount != 3)
                    {
                        IconCount = IconCount + 1;
                    }
                }
                else if (iconSave[iconID] == true)
                {
                    AlreadyOwned2.SetActive(true);
                    notUnlocked = false;
                }
                AddToLootButton2.SetActive(true);
                AddToLootCanvas.SetActive(true);

                break;
            // Cases 1 to 3, together 19 of 22 draws, only log; they show no loot UI and leave
            // dropchanceIcon nonzero, so AddIconToLoot pays nothing.
            case 1:
                Debug.Log("Case 1");
                break;
            case 2:
                Debug.Log("Case 2");
                break;
            case 3:
                Debug.Log("Case 3");
                break;
            default:
                Debug.Log("Default Case");
                break;
        }

    }
    /// <summary>
    /// Confirms the last draw: hides the loot UI, destroys the preview border, and for an icon draw
    /// pays RandomEssence and either moves the drawn icon into the collection or destroys it. It
    /// reads iconObject, LOOTIcon, dropchanceIcon, notUnlocked and RandomEssence as AfterAddToLoot
    /// left them, so it must follow that call with no other instantiation in between.
    /// </summary>
    public void AddIconToLoot()
    {
        AlreadyOwned2.SetActive(false);
        AddToLootCanvas.SetActive(false);
        // LOOTIcon is still the preview border under IconBorderPanelView; the collection entry
        // gets a fresh border below.
        Destroy(LOOTIcon);
        GameObject inventoryObject = GameObject.Find("SceneManager");
        TestSave inventoryTest = inventoryObject.GetComponent<TestSave>();
        iconObject.GetComponent<CanvasRenderer>().SetAlpha(0.01f);
        iconObject.GetComponent<Image>().CrossFadeAlpha(1, 2f, false);
        raritytext2.text = string.Empty;
        iconObject.transform.localScale = new Vector2(1, 1);
        AddToLootButton2.SetActive(false);
        if (dropchanceIcon == 0)
        {
            // E.g. Essence 1000 and RandomEssence 150 leave 1150; the bonus is paid whether or not
            // the icon was new.
            inventoryTest.Essence = inventoryTest.Essence + RandomEssence;
            RandomEssenceObject.SetActive(false);
            if (notUnlocked == true)
            {
                // A new icon moves from the loot panel into IconScrollView, so OpenProfile's count
                // includes it; it keeps the sprite name set in AfterAddToLoot, which OnButtonClick
                // matches against Icons.
                iconObject.transform.SetParent(IconScrollView.transform);
                iconObject.transform.localScale = new Vector2(1, 1);
                string skinName = iconObject.name;
                IconSprite = IconBorderList[0];
                string skinNameT = IconSprite.name;
                LOOTIcon = Instantiate(IconBorderPrefab) as GameObject;
                LOOTIcon.name = skinNameT;
                LOOTIcon.GetComponent<SpriteRenderer>().sprite = IconSprite;
                LOOTIcon.GetComponent<Image>().sprite = IconSprite;
                LOOTIcon.transform.SetParent(iconObject.transform);
                // The border offset here is (0.8, -1.1), unlike the (-16, 10) used for buttons
                // built in Start.
                LOOTIcon.transform.localPosition = new Vector2(0.8f, -1.1f);
                LOOTIcon.transform.localScale = new Vector2(1, 1);
                iconObject.GetComponent<Button>().onClick.AddListener(delegate { OnButtonClick(skinName); });
            }
            if (notUnlocked == false)
            {
                // An already-owned draw is discarded, so this path never adds a second button for
                // the same icon.
                Destroy(iconObject);
            }
        }
    }
    /// <summary>
    /// Saves the choice made by the last OnButtonClick* call and shows it on MainUserIcon. The
    /// PlayerPrefs writes come first, so they store the flags exactly as the click handler left
    /// them.
    /// </summary>
    public void SetUserIcon()
    {
        PlayerPrefs.SetInt("savedIcon1", savedIcon);
        PlayerPrefs.SetInt("isUltimate", isUltimate);
        PlayerPrefs.SetInt("isBloodMoon", isBloodMoon);
        PlayerPrefs.SetInt("isJungler", isJungler);
        PlayerPrefs.SetInt("isRankIcon", isRankIcon);
        if (HaveSetIcon == 1)
        {

        }
        // With no owned icons the main image keeps whatever Start set.
        if (IconCount > 0)
        {
            if (IconCount == 0)
            {
                MainUserIcon.GetComponent<Image>().sprite = HextechSprite[0];
            }
            // Branch order decides the result: a normal or ultimate sprite comes first, then
            // BloodMoon, jungler and rank override it. E.g. a jungler click at index 4 sets
            // isJungler to 1 and savedIcon to 4, so Icons[4] is assigned and then replaced by
            // Junglers[4].
            if (isUltimate == 1)
            {
                isJungler = 0;
                isBloodMoon = 0;
                isRankIcon = 0;
                MainUserIcon.GetComponent<Image>().sprite = UltimateIcons[savedIcon];
            }
            if (isUltimate == 0)
            {
                MainUserIcon.GetComponent<Image>().sprite = Icons[savedIcon];
            }
            if (isBloodMoon == 1)
            {
                isJungler = 0;
                isBloodMoon = 1;
                isRankIcon = 0;
                MainUserIcon.GetComponent<Image>().sprite = BloodMoon[savedIcon];
            }
            if (isJungler == 1)
            {
                isJungler = 1;
                isBloodMoon = 0;
                isRankIcon = 0;
                MainUserIcon.GetComponent<Image>().sprite = Junglers[savedIcon];
            }
            if (isRankIcon == 1)
            {
                isRankIcon = 1;
                isBloodMoon = 0;
                isJungler = 0;
                isUltimate = 0;
                MainUserIcon.GetComponent<Image>().sprite = RankIcons[savedIcon];
            }
        }
    }

    /// <summary>
    /// Selects a BloodMoon icon by sprite name: sets only isBloodMoon, previews the icon on
    /// UserIcon and stores its index in savedIcon for SetUserIcon. The scan does not stop at a
    /// match, so with duplicate names the last index wins; with no match the flags change but
    /// savedIcon and the preview keep their old values.
    /// </summary>
    public void OnButtonClick6(string skinName6)
    {
        isUltimate = 0;
        isJungler = 0;
        isBloodMoon = 1;
        isRankIcon = 0;
        for (int i = 0; i < 3; i++)
        {
            if (BloodMoon[i].name == skinName6)
            {
                UserIcon.GetComponent<Image>().sprite = BloodMoon[i];
                Debug.Log("Icon name is: " + skinName6 + ", and the ID is: " + i);
                savedIcon = i;
            }
        }
    }
    /// <summary>
    /// Jungler counterpart with the same effect as OnButtonClick4, scanning the first 6 Junglers
    /// entries.
    /// </summary>
    public void OnButtonClick7(string skinName7)
    {
        isUltimate = 0;
        isJungler = 1;
        isBloodMoon = 0;
        isRankIcon = 0;
        for (int i = 0; i < 6; i++)
        {
            if (Junglers[i].name == skinName7)
            {
                UserIcon.GetComponent<Image>().sprite = Junglers[i];
                Debug.Log("Icon name is: " + skinName7 + ", and the ID is: " + i);
                savedIcon = i;
            }
        }
    }
    /// <summary>
    /// Normal icon selection: clears every category flag, which SetUserIcon reads as Icons, then
    /// scans the first 78 entries by name.
    /// </summary>
    public void OnButtonClick(string skinName)
    {
        isUltimate = 0;
        isJungler = 0;
        isBloodMoon = 0;
        isRankIcon = 0;
        for (int i = 0; i < 78; i++)
        {
            if (Icons[i].name == skinName)
            {
                UserIcon.GetComponent<Image>().sprite = Icons[i];
                Debug.Log("Icon name is: " + skinName + ", and the ID is: " + i);
                savedIcon = i;
            }
        }
    }
    /// <summary>
    /// Ultimate selection: sets isUltimate so that SetUserIcon and Start pick
    /// UltimateIcons[savedIcon]; scans 19 entries.
    /// </summary>
    public void OnButtonClick2(string skinName2)
    {
        isUltimate = 1;
        isJungler = 0;
        isBloodMoon = 0;
        isRankIcon = 0;
        for (int i = 0; i < 19; i++)
        {
            if (UltimateIcons[i].name == skinName2)
            {
                Debug.Log("wtf");
                UserIcon.GetComponent<Image>().sprite = UltimateIcons[i];
                Debug.Log("Icon name is: " + skinName2 + ", and the ID is: " + i);
                savedIcon = i;
            }
        }
    }
    /// <summary>
    /// BloodMoon selection for buttons built in Start; same effect as OnButtonClick6.
    /// </summary>
    public void OnButtonClick3(string skinName3)
    {
        isUltimate = 0;
        isJungler = 0;
        isBloodMoon = 1;
        isRankIcon = 0;
        for (int i = 0; i < 3; i++)
        {
            if (BloodMoon[i].name == skinName3)
            {
                UserIcon.GetComponent<Image>().sprite = BloodMoon[i];
                Debug.Log("Icon name is: " + skinName3 + ", and the ID is: " + i);
                savedIcon = i;
            }
        }
    }
    /// <summary>
    /// Jungler selection for buttons built in Start; same effect as OnButtonClick7.
    /// </summary>
    public void OnButtonClick4(string skinName4)
    {
        isUltimate = 0;
        isJungler = 1;
        isBloodMoon = 0;
        isRankIcon = 0;
        for (int i = 0; i < 6; i++)
        {
            if (Junglers[i].name == skinName4)
            {
                UserIcon.GetComponent<Image>().sprite = Junglers[i];
                Debug.Log("Icon name is: " + skinName4 + ", and the ID is: " + i);
                savedIcon = i;
            }
        }
    }
    /// <summary>
    /// Rank selection shared by all seven tiers; the matched index from 0 to 6 follows the give*
    /// order, so Bronze gives savedIcon 0 and Challenger gives 6.
    /// </summary>
    public void OnButtonClick5(string skinName5)
    {
        isUltimate = 0;
        isJungler = 0;
        isBloodMoon = 0;
        isRankIcon = 1;
        for (int i = 0; i < 7; i++)
        {
            if (RankIcons[i].name == skinName5)
            {
                UserIcon.GetComponent<Image>().sprite = RankIcons[i];
                Debug.Log("Icon name is: " + skinName5 + ", and the ID is: " + i);
                savedIcon = i;
            }
        }
    }
}
