/*
 * Counts a round's time down each frame from Init's starting value, counts whole seconds played,
 * and shows the remaining time rounded up. isSuspend pauses both counts. When time reaches zero
 * the counter stops itself and calls GemMgr.GameLose once. Update does nothing until Init runs,
 * because isRun starts false.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 倒计时：时间到了和球用完一样判定复活或失败
/// </summary>
public class CountDownModel : MonoBehaviour
{
    public Text countDownText;

    /// <summary>
    /// 复活加的秒数
    /// </summary>
    public float reviveTime = 20f;

    [HideInInspector]
    public float countDownTime;

    [HideInInspector]
    public float nowTime;

    /// <summary>
    /// 已玩的整秒数
    /// </summary>
    [HideInInspector]
    public int playTime;

    [HideInInspector]
    public bool isRun = false;

    [HideInInspector]
    public bool isSuspend = false;

    private float playTimeValue;

    public void Init(float time)
    {
        countDownTime = time;
        nowTime = time;
        playTimeValue = 0;
        playTime = 0;
        isRun = true;
        isSuspend = false;
        UpdateText();
    }

    private void Update()
    {
        if (!isRun || isSuspend)
        {
            return;
        }
        nowTime -= Time.deltaTime;
        playTimeValue += Time.deltaTime;
        // Truncation gives whole seconds: 2.9 seconds played gives a playTime of 2.
        playTime = (int)playTimeValue;
        if (nowTime <= 0)
        {
            // Clamping to 0 and clearing isRun before the call keeps GameLose from running again
            // on the next frames.
            nowTime = 0;
            isRun = false;
            UpdateText();
            GemMgr.Instance.GameLose();
            return;
        }
        UpdateText();
    }

    private void UpdateText()
    {
        // Rounding up means 0.3 seconds left still shows 1; only exactly 0 shows 0.
        countDownText.text = Mathf.CeilToInt(nowTime).ToString();
    }
}
