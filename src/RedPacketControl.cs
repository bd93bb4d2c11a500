/*
 * Runs the red packet mode when isRedPacket is set. Start shows the wallet, counts login days once
 * per calendar day, and loads the saved max level and money. The other methods move the wallet
 * icon, open the red packet popup, add money and report the max level. Money and max level are
 * held in fields and written through to local storage on each change.
 */
using System;
using DG.Tweening;
using LitJson;
using UnityEngine;

/// <summary>
/// 红包赛：登录天数、最高关卡、钱包金额，首页红包图标的飞入飞出，红包弹窗
/// </summary>
public class RedPacketControl : MonoBehaviour
{
    private static RedPacketControl instance;
    public static RedPacketControl Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// 是否开启红包赛（场景开关）
    /// </summary>
    public bool isRedPacket = false;

    /// <summary>
    /// 钱包，也是首页的红包图标
    /// </summary>
    public RpWallet mRpWallet;
    public RedPacketMgr mRedPacketMgr;

    public Vector3 iconShowPosition;
    public Vector3 iconHidePosition;
    private float flyTime = 0.5f;

    [HideInInspector]
    public int mLoginDay;

    [HideInInspector]
    public int mMaxLevel;

    [HideInInspector]
    public float mMoney;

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
        // With the mode off, the wallet is hidden and nothing loads, so mLoginDay, mMaxLevel and
        // mMoney stay 0.
        mRpWallet.gameObject.SetActive(isRedPacket);
        if (!isRedPacket)
        {
            return;
        }
        // 每个自然日第一次启动时登录天数加一
        string toDay = DateTime.Now.Date.ToString();
        mLoginDay = int.Parse(CCLocalData.Instance.GetLocalData(LocalDataName.loginDay.ToString(), "0"));
        // With nothing saved, the null default never matches today and counts as a new login day;
        // for example, a stored day 3 from yesterday becomes 4.
        if (CCLocalData.Instance.GetLocalData(LocalDataName.loginDate.ToString(), null) != toDay)
        {
            mLoginDay++;
            CCLocalData.Instance.SetLocalData(LocalDataName.loginDate.ToString(), toDay);
            CCLocalData.Instance.SetLocalData(LocalDataName.loginDay.ToString(), mLoginDay.ToString());
        }
        // Max level defaults to 1 when nothing is saved.
        mMaxLevel = int.Parse(CCLocalData.Instance.GetLocalData(LocalDataName.maxLevel.ToString(), "1"));
        mMoney = float.Parse(CCLocalData.Instance.GetLocalData(LocalDataName.redPacketMoney.ToString(), "0"));
        mRpWallet.UpdateUi();
    }

    /// <summary>
    /// 首页红包图标飞入（into）或飞出
    /// </summary>
    public void FlyRedPacket(bool into)
    {
        // Tweens the wallet's local position over flyTime, which is 0.5 seconds.
        mRpWallet.transform.DOLocalMove(into ? iconShowPosition : iconHidePosition, flyTime);
    }

    public void ShowRedPacket(float money, AdSituation situation)
    {
        // This popup never requires a video.
        mRedPacketMgr.Show(money, false, situation);
    }

    /// <summary>
    /// seeAd为true且有广告时，看完激励视频才能领取
    /// </summary>
    public void ShowTurntableRedPacket(float money, bool seeAd, AdSituation situation)
    {
        mRedPacketMgr.Show(money, seeAd, situation);
    }

    public void AddMoney(float money)
    {
        mMoney += money;
        CCLocalData.Instance.SetLocalData(LocalDataName.redPacketMoney.ToString(), mMoney.ToString());
        mRpWallet.UpdateUi();
    }

    public void SendUpdateMaxLevelPlayerData()
    {
        // The max level is saved locally first, then sent as an event whose JSON body is an object
        // with a single max_level number.
        CCLocalData.Instance.SetLocalData(LocalDataName.maxLevel.ToString(), mMaxLevel.ToString());
        JsonWriter writer = new JsonWriter();
        writer.WriteObjectStart();
        writer.WritePropertyName("max_level");
        writer.Write(mMaxLevel);
        writer.WriteObjectEnd();
        AndroidStudioControl.Instance.SendUserEventApi(AndroidUserEventName.red_packet_max_level, writer.ToString());
    }
}
