/*
 * Checks at Start that each of the six gem colors has a material at gemColorsPath plus the enum
 * name, for example Materials/Gem/red for color 1. A missing one only logs an error; loadOver is
 * then set and GameControl is told that loading is finished.
 */
using UnityEngine;

/// <summary>
/// 资源加载：开始时加载六种宝石材质，完成后通知GameControl
/// </summary>
public class ResourcesMgr : MonoBehaviour
{
    private static ResourcesMgr instance;
    public static ResourcesMgr Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// 宝石材质路径，后接颜色名
    /// </summary>
    public string gemColorsPath = "Materials/Gem/";

    /// <summary>
    /// 关卡模型路径，后接prefabName
    /// </summary>
    public string levelModelPath = "Prefabs/Level/";

    [HideInInspector]
    public bool loadOver = false;

    private void Awake()
    {
        if (instance != null)
        {
            return;
        }
        instance = this;
    }

    private void Start()
    {
        for (int i = 1; i <= 6; i++)
        {
            if (CCResources.Instance.LoadResource(gemColorsPath + ((GemColor)i).ToString()) == null)
            {
                Debug.LogError("缺少宝石材质：" + gemColorsPath + ((GemColor)i).ToString());
            }
        }
        loadOver = true;
        GameControl.Instance.LoadAllResourcesOver();
    }
}
