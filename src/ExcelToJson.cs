/*
 * Exposes a scene flag through isExcel on the first instance to awaken. Instance is null until
 * that Awake runs, and later copies leave the first instance in place.
 */
using UnityEngine;

/// <summary>
/// 表格转json的开关：打开时场景只做转表，不进入游戏
/// </summary>
public class ExcelToJson : MonoBehaviour
{
    private static ExcelToJson instance;
    public static ExcelToJson Instance
    {
        get
        {
            return instance;
        }
    }

    public bool excel = false;

    private void Awake()
    {
        if (instance != null)
        {
            return;
        }
        instance = this;
    }

    public bool isExcel()
    {
        return excel;
    }
}
