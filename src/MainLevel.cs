/*
 * Shows a home-screen level entry with its number. The background is picked from stateSpriteList
 * by the enum value, so the list needs one sprite for every MainLevelState or indexing throws.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 首页的关卡条目
/// </summary>
public class MainLevel : MonoBehaviour
{
    public Image bg;
    public Text levelText;

    /// <summary>
    /// 按MainLevelState顺序：Default、Light、Finish
    /// </summary>
    public List<Sprite> stateSpriteList = new List<Sprite>();

    [HideInInspector]
    public MainLevelState state;

    public void UpdateState(MainLevelState state, int level)
    {
        this.state = state;
        levelText.text = level.ToString();
        bg.sprite = stateSpriteList[(int)state];
    }
}
