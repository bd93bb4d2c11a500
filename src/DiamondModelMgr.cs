/*
 * Shows the diamond count on the game screen. The first UpdateDiamondNum creates a number display
 * under numPosition, and later calls reuse that display and only refresh its value.
 */
using UnityEngine;

/// <summary>
/// 游戏界面的钻石数量
/// </summary>
public class DiamondModelMgr : MonoBehaviour
{
    public GameObject numPosition;
    private NumberPrefab diamondNumberPrefab;

    public void UpdateDiamondNum()
    {
        if (diamondNumberPrefab == null)
        {
            diamondNumberPrefab = NumberControl.Instance.CreateNumberPrefab(80, 50, 25, NumberType.progress, numPosition.transform);
        }
        diamondNumberPrefab.SetNumValue(DiamondControl.Instance.DiamondNum());
    }
}
