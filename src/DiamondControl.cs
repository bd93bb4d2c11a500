/*
 * Keeps the diamond count as a lazily created singleton. LoadLocalDiamondNum reads the count once
 * from local storage, and UpdateDiamondNum adds a signed amount and writes the new total back
 * straight away. DiamondNum returns the cached field, so it reads 0 until loading has run.
 */
using UnityEngine;

/// <summary>
/// 钻石数量，保存在本地
/// </summary>
public class DiamondControl
{
    private static DiamondControl instance;
    public static DiamondControl Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new DiamondControl();
            }
            return instance;
        }
    }

    private int diamondNum;

    public void LoadLocalDiamondNum()
    {
        diamondNum = int.Parse(CCLocalData.Instance.GetLocalData(LocalDataName.diamondNum.ToString(), "0"));
    }

    public int DiamondNum()
    {
        return diamondNum;
    }

    public void UpdateDiamondNum(int num, DiamondType type)
    {
        diamondNum += num;
        CCLocalData.Instance.SetLocalData(LocalDataName.diamondNum.ToString(), diamondNum.ToString());
        Debug.Log("钻石" + (num >= 0 ? "+" : "") + num + "（" + type + "），现有" + diamondNum);
    }
}
