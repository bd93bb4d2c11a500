/*
 * Builds number displays at runtime as a lazily created singleton. Each display is a new
 * GameObject named after the NumberType and parented to the given transform, sized through a
 * RectTransform, and given a NumberPrefab whose Text uses the requested font size.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 创建数字显示
/// </summary>
public class NumberControl
{
    private static NumberControl instance;
    public static NumberControl Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new NumberControl();
            }
            return instance;
        }
    }

    public NumberPrefab CreateNumberPrefab(float width, float height, int fontSize, NumberType type, Transform parent)
    {
        GameObject go = new GameObject(type.ToString());
        go.transform.SetParent(parent);
        go.AddComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        NumberPrefab numberPrefab = go.AddComponent<NumberPrefab>();
        numberPrefab.mText = go.AddComponent<Text>();
        numberPrefab.mText.fontSize = fontSize;
        return numberPrefab;
    }
}
