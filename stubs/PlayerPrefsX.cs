// Stand-in for PlayerPrefsX, an outside helper that stores arrays in PlayerPrefs, written from the
// two calls IconHandler makes: a bool array is kept as one string of 0s and 1s.
using UnityEngine;

public static class PlayerPrefsX
{
    public static void SetBoolArray(string key, bool[] boolArray)
    {
        char[] digits = new char[boolArray.Length];
        for (int i = 0; i < boolArray.Length; i++)
        {
            digits[i] = boolArray[i] ? '1' : '0';
        }
        PlayerPrefs.SetString(key, new string(digits));
    }

    public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
    {
        bool[] boolArray;
        if (!PlayerPrefs.HasKey(key))
        {
            boolArray = new bool[defaultSize];
            for (int i = 0; i < defaultSize; i++)
            {
                boolArray[i] = defaultValue;
            }
            return boolArray;
        }
        string digits = PlayerPrefs.GetString(key);
        boolArray = new bool[digits.Length];
        for (int i = 0; i < digits.Length; i++)
        {
            boolArray[i] = digits[i] == '1';
        }
        return boolArray;
    }
}
