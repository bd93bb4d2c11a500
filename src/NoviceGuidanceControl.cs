/*
 * Shows the tap guide only on levels up to noviceLevelNum and hides it on Close, which GemMgr
 * calls on the first shot of such a level. With the default of 2, levels 1 and 2 show it.
 */
using UnityEngine;

/// <summary>
/// 新手引导：前noviceLevelNum关显示点击引导，第一次射击后关闭
/// </summary>
public class NoviceGuidanceControl : MonoBehaviour
{
    private static NoviceGuidanceControl instance;
    public static NoviceGuidanceControl Instance
    {
        get
        {
            return instance;
        }
    }

    public int noviceLevelNum = 2;
    public GameObject guide;

    private void Awake()
    {
        if (instance != null)
        {
            return;
        }
        instance = this;
    }

    public void Show(int level)
    {
        guide.SetActive(level <= noviceLevelNum);
    }

    public void Close()
    {
        guide.SetActive(false);
    }
}
