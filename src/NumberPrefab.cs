/*
 * Wraps a Text that shows an integer and keeps the last value in numValue; for example,
 * SetNumValue(5, true) shows +5.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 数字显示
/// </summary>
public class NumberPrefab : MonoBehaviour
{
    public Text mText;

    [HideInInspector]
    public int numValue;

    /// <summary>
    /// add为true时前面显示“+”
    /// </summary>
    public void SetNumValue(int num, bool add = false)
    {
        numValue = num;
        mText.text = (add ? "+" : "") + num;
    }
}
