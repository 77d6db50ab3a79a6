/*
 * Holds the key count, the essence and two unlock arrays in fields. Awake reads them from
 * PlayerPrefs, falling back to zeros and all-false arrays of 4 and 19, and every Update writes
 * them back and saves the file.
 */
using UnityEngine;

public class TestSave : MonoBehaviour
{
    public int keys;
    public int Essence;
    public bool[] ultimateUnlockedArray2;
    public bool[] UltimateIconsArray;

    // Loaded in Awake, so IconHandler.Start can read the arrays.
    void Awake(){
        keys = PlayerPrefs.GetInt("keys", 0);
        Essence = PlayerPrefs.GetInt("Essence", 0);
        ultimateUnlockedArray2 = PlayerPrefsX.GetBoolArray("ultimateUnlockedArray2", false, 4);
        UltimateIconsArray = PlayerPrefsX.GetBoolArray("UltimateIconsArray", false, 19);
    }
    void Update(){
        PlayerPrefs.SetInt("keys", keys);
        PlayerPrefs.SetInt("Essence", Essence);
        PlayerPrefsX.SetBoolArray("ultimateUnlockedArray2", ultimateUnlockedArray2);
        PlayerPrefsX.SetBoolArray("UltimateIconsArray", UltimateIconsArray);
        PlayerPrefs.Save();
    }
}
