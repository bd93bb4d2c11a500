/*
 * Manages the balls for a round. Init loads the level's ball count, returns the ball to its start
 * and rolls the first color. Shoot spends a ball, tweens it to the gem, and on arrival resets it,
 * rolls the next color and hands back the color it was fired with. ReviveShootBall adds
 * reviveBallNum balls.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 射球：剩余球数，当前球的颜色，球飞向宝石
/// </summary>
public class ShootBallMgr : MonoBehaviour
{
    private static ShootBallMgr instance;
    public static ShootBallMgr Instance
    {
        get
        {
            return instance;
        }
    }

    public GameObject ball;
    public Transform shootPosition;
    public Text ballNumText;
    /// <summary>
    /// 点击提示
    /// </summary>
    public GameObject fingerTips;

    public float shootTime = 0.3f;
    /// <summary>
    /// 复活送的球数
    /// </summary>
    public int reviveBallNum = 5;

    [HideInInspector]
    public int shootBallNum;

    [HideInInspector]
    public bool isSuspend = false;

    [HideInInspector]
    public GemColor nowColor;

    private Tweener shootTweener;

    private void Awake()
    {
        if (instance != null)
        {
            return;
        }
        instance = this;
    }

    public void Init()
    {
        shootBallNum = int.Parse(GameControl.Instance.GetNowLevelData().shootBallNum);
        isSuspend = false;
        ResetShootBall();
        SetNextColor();
        UpdateBallNum();
        fingerTips.SetActive(true);
        // Hitting is enabled last, once the count and color are ready.
        GemMgr.Instance.isCanHit = true;
    }

    /// <summary>
    /// 射出当前的球，到达后回调球的颜色
    /// </summary>
    public void Shoot(BaseGem gem, Action<GemColor> arrive)
    {
        // The color is captured before the flight because SetNextColor replaces nowColor before
        // the callback runs.
        GemColor color = nowColor;
        // The ball is counted as spent at launch, not on arrival.
        shootBallNum--;
        UpdateBallNum();
        ResetFingerTips();
        // Example: with shootTime 0.3 the ball reaches the gem at constant speed in 0.3 seconds.
        // The tween is kept so ResetShootBall can kill it; a killed tween skips OnComplete, so
        // arrive is not called.
        shootTweener = ball.transform.DOMove(gem.transform.position, shootTime).SetEase(Ease.Linear).OnComplete(() =>
        {
            ball.transform.position = shootPosition.position;
            SetNextColor();
            arrive(color);
        });
    }

    public void ResetShootBall()
    {
        if (shootTweener != null)
        {
            shootTweener.Kill();
        }
        ball.transform.position = shootPosition.position;
    }

    public void ReviveShootBall()
    {
        shootBallNum += reviveBallNum;
        UpdateBallNum();
    }

    public void ResetFingerTips()
    {
        fingerTips.SetActive(false);
    }

    private void SetNextColor()
    {
        nowColor = GemMgr.Instance.GetInitBaseGemColor();
        // The material comes from the same gemColorsPath plus color name that ResourcesMgr checks.
        ball.GetComponent<MeshRenderer>().material = (Material)CCResources.Instance.LoadResource(ResourcesMgr.Instance.gemColorsPath + nowColor.ToString());
    }

    private void UpdateBallNum()
    {
        ballNumText.text = shootBallNum.ToString();
    }
}
