/*
 * Holds the vibration switch as a lazily created singleton. Init reads it from local storage,
 * where only the text 1 means on and a missing value defaults to on. Shock vibrates only while the
 * switch is on, and SetIsShock changes it in memory only.
 */
using UnityEngine;

/// <summary>
/// 震动开关，从本地数据读取
/// </summary>
public class ShockControl
{
    private static ShockControl instance;
    public static ShockControl Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ShockControl();
            }
            return instance;
        }
    }

    private bool isShock = true;

    public void Init()
    {
        isShock = CCLocalData.Instance.GetLocalData(LocalDataName.isShock.ToString(), "1") == "1";
    }

    public bool IsShock()
    {
        return isShock;
    }

    public void SetIsShock(bool open)
    {
        isShock = open;
    }

    public void Shock()
    {
        if (isShock)
        {
            Handheld.Vibrate();
        }
    }
}
