/*
 * A lazily created singleton over PlayerPrefs string storage. Every write is saved at once, and a
 * read returns defaultValue for a key that has never been set.
 */
using UnityEngine;

/// <summary>
/// 本地数据存储（PlayerPrefs）
/// </summary>
public class CCLocalData
{
    private static CCLocalData instance;
    public static CCLocalData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CCLocalData();
            }
            return instance;
        }
    }

    public string GetLocalData(string key, string defaultValue)
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public void SetLocalData(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        // Saving after each write keeps the value even if the app ends abruptly.
        PlayerPrefs.Save();
    }
}
