/*
 * Runs a round on a 3D gem model. Init loads or reuses the level prefab and recolors its BaseGems,
 * and HitGemObjectEvent fires the current ball at a tapped gem. changeBaseGemNum counts color
 * changes in progress, so JudgeGameWin acts only when that count is back at zero. A win plays
 * every gem's end tween, and UpdatePlayOverTweenNum ends the game after the last one finishes;
 * running out of balls goes to GameLose instead.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 宝石管理：加载关卡模型，初始化宝石颜色，射击后的变色判定和输赢判定，拖动旋转模型
/// </summary>
public class GemMgr : MonoBehaviour
{
    private static GemMgr instance;
    public static GemMgr Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// 关卡模型的父物体
    /// </summary>
    public Transform modelParent;

    /// <summary>
    /// 变色后等待多久相连的宝石跟着变色
    /// </summary>
    public float baseGemChangeOtherColorWaitTime = 0.1f;

    /// <summary>
    /// 拖动时每单位鼠标位移转动的角度
    /// </summary>
    public float rotateSpeed = 5f;

    [HideInInspector]
    public bool isOver = false;

    [HideInInspector]
    public bool isCanHit = false;

    [HideInInspector]
    public List<BaseGem> baseGemList = new List<BaseGem>();

    private GameObject nowModel;
    private string nowPrefabName;

    /// <summary>
    /// 正在进行的变色数（飞行中的球也算一个）
    /// </summary>
    private int changeBaseGemNum = 0;

    /// <summary>
    /// 已播放完结束动画的宝石数
    /// </summary>
    private int playOverTweenNum = 0;

    private void Awake()
    {
        if (instance != null)
        {
            return;
        }
        instance = this;
    }

    private void Update()
    {
        if (GameControl.Instance.playerDrag && nowModel != null && Input.GetMouseButton(0))
        {
            // Example: a Mouse X of 2 with rotateSpeed 5 turns the model by -10 degrees about its
            // Y axis in that frame, and only while the left button is held.
            nowModel.transform.Rotate(0, -Input.GetAxis("Mouse X") * rotateSpeed, 0);
        }
    }

    public void Init(bool isMain)
    {
        string prefabName = GameControl.Instance.GetNowLevelData().prefabName;
        // The prefab is reloaded only when there is no model yet or the level uses a different
        // prefab; replaying the same prefab keeps the instance and its gem list.
        if (nowModel == null || nowPrefabName != prefabName)
        {
            if (nowModel != null)
            {
                Destroy(nowModel);
            }
            GameObject prefab = (GameObject)CCResources.Instance.LoadResource(ResourcesMgr.Instance.levelModelPath + prefabName);
            nowModel = Instantiate(prefab, modelParent);
            nowPrefabName = prefabName;
            baseGemList = new List<BaseGem>(nowModel.GetComponentsInChildren<BaseGem>());
        }
        // The drag rotation is cleared and both counters are reset, so a previous round's pending
        // changes or tweens cannot trigger a result in this one.
        nowModel.transform.localEulerAngles = Vector3.zero;
        changeBaseGemNum = 0;
        playOverTweenNum = 0;
        isOver = false;
        // 首页只展示模型，不能点击
        isCanHit = !isMain;
        for (int i = 0; i < baseGemList.Count; i++)
        {
            baseGemList[i].Init();
            baseGemList[i].SetInitBaseGemColor();
        }
    }

    /// <summary>
    /// 按当前关卡的射球颜色表随机一个颜色（宝石初始颜色和射出的球都用它）
    /// </summary>
    public GemColor GetInitBaseGemColor()
    {
        // The level is clamped to the number of level map entries, so later levels reuse the last
        // color table; for example, level 12 with 10 entries uses table 10.
        int level = Mathf.Min(GameControl.Instance.level, GameControl.Instance.levelMapList.Count);
        return (GemColor)(int)CCRandomProbability.Instance.GetRandomProbability(GameControl.Instance.shootBallColorConfigName + level);
    }

    /// <summary>
    /// 点击宝石：把当前的球射向它，到达后它和相连的同色宝石变成球的颜色
    /// </summary>
    public void HitGemObjectEvent(GameObject gem)
    {
        // A tap is dropped on the home screen, after the round ends, while hitting is off or
        // shooting is paused, when no balls are left, or while any change is still in progress.
        if (GameControl.Instance.isMain || isOver || !isCanHit || ShootBallMgr.Instance.isSuspend
            || ShootBallMgr.Instance.shootBallNum <= 0 || changeBaseGemNum > 0)
        {
            return;
        }
        // Hitting stays off until JudgeGameWin turns it back on after every change has finished.
        isCanHit = false;
        // 新手关第一次射击后关闭引导，可以拖动
        if (GameControl.Instance.level <= NoviceGuidanceControl.Instance.noviceLevelNum)
        {
            NoviceGuidanceControl.Instance.Close();
            GameControl.Instance.playerDrag = true;
        }
        BaseGem baseGem = gem.GetComponent<BaseGem>();
        // The flying ball counts as one change, so the count cannot reach zero and start a
        // judgement before the ball lands.
        UpdateChangeBaseGemNum(true);
        ShootBallMgr.Instance.Shoot(baseGem, (GemColor color) =>
        {
            // The gem receives its current color and the ball's color, and the ball's own count is
            // released only afterwards, so judging sees the state after the hit.
            baseGem.AddList(baseGem.gemColor, color);
            baseGem.ChangeOtherChangeBaseGem();
            UpdateChangeBaseGemNum(false);
        });
    }

    /// <summary>
    /// 变色开始时加一，结束时减一；全部结束后判定输赢
    /// </summary>
    public void UpdateChangeBaseGemNum(bool add)
    {
        // A decrement at zero is ignored, so a completion that arrives after ResetBaseGem cleared
        // the count cannot start a judgement.
        if (add)
        {
            changeBaseGemNum++;
        }
        else if (changeBaseGemNum > 0)
        {
            changeBaseGemNum--;
            if (changeBaseGemNum == 0)
            {
                JudgeGameWin();
            }
        }
    }

    public void JudgeGameWin()
    {
        // 暂停或结束时不判定，继续游戏时会再判定一次
        if (isOver || changeBaseGemNum > 0)
        {
            return;
        }
        // Every gem is compared with the first gem; an empty or single-gem list counts as one
        // color and wins.
        bool oneColor = true;
        for (int i = 1; i < baseGemList.Count; i++)
        {
            if (baseGemList[i].gemColor != baseGemList[0].gemColor)
            {
                oneColor = false;
                break;
            }
        }
        if (oneColor)
        {
            isOver = true;
            isCanHit = false;
            GameModelControl.Instance.StopCountDown();
            for (int i = 0; i < baseGemList.Count; i++)
            {
                baseGemList[i].PlayOverTween();
            }
        }
        else if (ShootBallMgr.Instance.shootBallNum <= 0)
        {
            // The model is not solved and no balls are left, so the round is lost even if time
            // remains.
            GameLose();
        }
        else
        {
            // Otherwise the next tap is allowed.
            isCanHit = true;
        }
    }

    /// <summary>
    /// 球或时间用完：还能复活就弹复活，否则失败
    /// </summary>
    public void GameLose()
    {
        // canRevive decides between showing the revive offer and a final loss.
        if (GameControl.Instance.canRevive)
        {
            GameControl.Instance.JudgeRevive();
        }
        else
        {
            GameControl.Instance.GameOver(false);
        }
    }

    public void UpdatePlayOverTweenNum()
    {
        // 只统计本局胜利时的结束动画
        if (!isOver)
        {
            return;
        }
        // Example: a model with 30 gems ends the game on the 30th finished tween.
        playOverTweenNum++;
        if (playOverTweenNum == baseGemList.Count)
        {
            GameControl.Instance.GameOver(true);
        }
    }

    /// <summary>
    /// 停止宝石的变色传递
    /// </summary>
    public void ResetBaseGem()
    {
        // Clearing the count and stopping every gem's coroutines halts pending spreads, so no late
        // completion can judge the round.
        isCanHit = false;
        changeBaseGemNum = 0;
        for (int i = 0; i < baseGemList.Count; i++)
        {
            baseGemList[i].StopAllCoroutines();
        }
    }
}
