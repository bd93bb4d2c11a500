/*
 * Runs the daily sign-in dialog. Show reads the stored sign date and count, then picks today's and
 * the next day's entry from GameControl.Instance.signDataArr. If the player has not signed today,
 * it offers today's reward; otherwise it previews tomorrow's with the double button disabled.
 * Claiming stores today's date and the new count, opens the reward window with the single or
 * doubled amount, sends a system_sigin_use tracking event and may open the red-packet turntable.
 * The receive and double buttons lock each other out for one showing.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class SignMgr : MonoBehaviour
{
    public GameObject mParent;
    public GameObject mLight;

    public List<Sprite> otherSpriteList = new List<Sprite>();

    public Image mTitle;
    public Image rewardImg;
    public Button doubleReceiveBtn;
    public Image doubleReceiveImg;
    public Image receiveImg;

    public GameObject numPosition;
    private NumberPrefab numberPrefab;

    public List<Sprite> rewardSpriteList = new List<Sprite>();

    /// <summary>
    /// isSign is true when the stored sign date equals today. signNum counts the days signed so far
    /// and is read from local data.
    /// </summary>
    private bool isSign = false;
    private int signNum = 0;
    private SignData toDayReward;
    private SignData nextDayReward;

    private bool isReceiveBtn = false;
    private bool isDoubleReceiveBtn = false;

    public void Show()
    {
        AdControl.Instance.CloseAd(AdType.float_ad, AdSituation.cj_sign_in);
        AdControl.Instance.ShowAd(AdType.native_ad_banner, AdSituation.cj_sign_in);
        isReceiveBtn = false;
        isDoubleReceiveBtn = false;
        WindowsControl.Instance.ShowTween(gameObject, mParent);
        isSign = ToDaySign();
        UpdateSignRewardData();
        // The rotating light and the number display are created only on the first Show; later
        // showings reuse them.
        if (numberPrefab == null)
        {
            Tweener pTweener = mLight.transform.DORotate(new Vector3(0, 0, -360), 60, RotateMode.FastBeyond360);
            pTweener.SetEase(Ease.Linear);
            pTweener.SetLoops(-1);
            numberPrefab = NumberControl.Instance.CreateNumberPrefab(70, 70, 30, NumberType.signRewardNum, numPosition.transform);
        }
        UpdateImage();
    }

    private bool ToDaySign()
    {
        string signDate;
        string toDay = DateTime.Now.Date.ToString();
        // With no stored date this is null, which never equals today's string, so a new player
        // counts as not signed. Both sides use the DateTime.Now.Date.ToString() form that the
        // claim handlers store.
        signDate = CCLocalData.Instance.GetLocalData(LocalDataName.signDate.ToString(), null);
        // signNum is loaded here as a side effect, and UpdateSignRewardData relies on it, so
        // ToDaySign must run first.
        signNum = int.Parse(CCLocalData.Instance.GetLocalData(LocalDataName.signNum.ToString(), "0"));
        if (toDay != signDate)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Maps signNum to array indices, clamped to the last entry. With 7 entries: not signed with
    /// signNum 3 gives today 3 and next 4; not signed with signNum 6 gives 6 and 6; signed today
    /// with signNum 3 (already incremented) gives today 2 and next 3; signNum 7 or more gives 6 and
    /// 6 either way.
    /// </summary>
    private void UpdateSignRewardData()
    {
        int index = 0;
        int nextIndex = 0;
        int signDayNum = GameControl.Instance.signDataArr.Length;
        if (isSign)
        {
            if (signNum > signDayNum - 1)
            {
                index = signDayNum - 1;
                nextIndex = index;
            }
            else
            {
                index = signNum - 1;
                nextIndex = index + 1;
            }
        }
        else
        {
            if (signNum >= signDayNum)
            {
                index = signDayNum - 1;
                nextIndex = index;
            }
            else
            {
                index = signNum;
                if (signNum == signDayNum - 1)
                {
                    nextIndex = signNum;
                }
                else
                {
                    nextIndex = signNum + 1;
                }
            }
        }
        toDayReward = GameControl.Instance.signDataArr[index];
        nextDayReward = GameControl.Instance.signDataArr[nextIndex];
    }

    private void UpdateImage()
    {
        // When already signed, the sprites at indices 3 to 5 are used, the double button is
        // disabled with its children hidden, and the number shows tomorrow's amount.
        if (isSign)
        {
            mTitle.sprite = otherSpriteList[3];
            doubleReceiveImg.sprite = otherSpriteList[4];
            for (int i = 0; i < doubleReceiveImg.transform.childCount; i++)
            {
                doubleReceiveImg.transform.GetChild(i).gameObject.SetActive(false);
            }
            receiveImg.sprite = otherSpriteList[5];
            doubleReceiveBtn.interactable = false;
            rewardImg.sprite = GetRewardSprite(int.Parse(nextDayReward.itemId));
            numberPrefab.SetNumValue(int.Parse(nextDayReward.itemNum));
        }
        else
        {
            mTitle.sprite = otherSpriteList[0];
            doubleReceiveImg.sprite = otherSpriteList[1];
            for (int i = 0; i < doubleReceiveImg.transform.childCount; i++)
            {
                doubleReceiveImg.transform.GetChild(i).gameObject.SetActive(true);
            }
            receiveImg.sprite = otherSpriteList[2];
            doubleReceiveBtn.interactable = true;
            rewardImg.sprite = GetRewardSprite(int.Parse(toDayReward.itemId));
            numberPrefab.SetNumValue(int.Parse(toDayReward.itemNum));
        }
    }

    /// <summary>
    /// itemId 1 maps to sprite 0, 2 maps to sprite 1, and any other id maps to sprite 2.
    /// </summary>
    private Sprite GetRewardSprite(int item)
    {
        switch (item)
        {
            case 1:
                {
                    return rewardSpriteList[0];
                }
            case 2:
                {
                    return rewardSpriteList[1];
                }
            default:
                {
                    return rewardSpriteList[2];
                }
        }
    }

    public void DoubleReceiveBtnOnClickEvent()
    {
        if (isReceiveBtn)
        {
            return;
        }
        isDoubleReceiveBtn = true;
        // Without ads the doubled reward is granted directly; with ads, only the rewarded video is
        // requested. When already signed, nothing is claimed. The dialog closes in every case.
        if (!isSign)
        {
            if (GameControl.Instance.haveAd)
            {
                AdControl.Instance.ShowAd(AdType.reward_video, AdSituation.cj_sign_in);
            }
            else
            {
                DoubleReceiveBtnOnClickVideoEvent();
            }
        }
        SoundControl.Instance.Play(SoundName.button);
        WindowsControl.Instance.CloseTween(gameObject, mParent);
    }

    public void DoubleReceiveBtnOnClickVideoEvent()
    {
        isSign = true;
        signNum++;
        string toDay = DateTime.Now.Date.ToString();
        CCLocalData.Instance.SetLocalData(LocalDataName.signDate.ToString(), toDay);
        CCLocalData.Instance.SetLocalData(LocalDataName.signNum.ToString(), signNum.ToString());
        // Doubles today's amount; for example, itemNum "50" gives 100. The sprite is the one
        // UpdateImage placed in rewardImg.
        int num = int.Parse(toDayReward.itemNum) * 2;
        WindowsControl.Instance.getRewardMgr.Show(rewardImg.sprite, num, DiamondType.sign);

        JsonWriter pJsonWriter = new JsonWriter();
        pJsonWriter.WriteObjectStart();
        pJsonWriter.WritePropertyName("use_type");
        pJsonWriter.Write(1);
        pJsonWriter.WriteObjectEnd();
        AndroidStudioControl.Instance.SendTrackEventApi(AndroidTrackEventName.system_sigin_use, pJsonWriter.ToString());

        GetSignRedPacket(false);//红包转盘
    }

    public void ReceiveBtnOnClickEvent()
    {
        if (isDoubleReceiveBtn)
        {
            return;
        }
        isReceiveBtn = true;
        // Only an unsigned day is claimed. Otherwise the button just plays the sound and closes
        // the dialog.
        if (!isSign)
        {
            isSign = true;
            signNum++;
            string toDay = DateTime.Now.Date.ToString();
            CCLocalData.Instance.SetLocalData(LocalDataName.signDate.ToString(), toDay);
            CCLocalData.Instance.SetLocalData(LocalDataName.signNum.ToString(), signNum.ToString());
            int num = int.Parse(toDayReward.itemNum);
            WindowsControl.Instance.getRewardMgr.Show(rewardImg.sprite, num, DiamondType.sign);

            JsonWriter pJsonWriter = new JsonWriter();
            pJsonWriter.WriteObjectStart();
            pJsonWriter.WritePropertyName("use_type");
            pJsonWriter.Write(0);
            pJsonWriter.WriteObjectEnd();
            AndroidStudioControl.Instance.SendTrackEventApi(AndroidTrackEventName.system_sigin_use, pJsonWriter.ToString());

            GetSignRedPacket(true);//红包转盘
        }
        SoundControl.Instance.Play(SoundName.button);
        WindowsControl.Instance.CloseTween(gameObject, mParent);
    }

    /// <summary>
    /// Runs only when the red-packet feature is on and mLoginDay is at least 1. The entry is
    /// mLoginDay - 1, clamped to the last index: with 7 entries and mLoginDay 10, it uses index 6.
    /// Its redNum string is parsed as a float. seeAd is passed through unchanged: true after a
    /// plain claim, false after a doubled one.
    /// </summary>
    private void GetSignRedPacket(bool seeAd)
    {
        if (!RedPacketControl.Instance.isRedPacket)
        {
            return;
        }
        if (RedPacketControl.Instance.mLoginDay <= 0)
        {
            return;
        }
        int pIndex = RedPacketControl.Instance.mLoginDay - 1;
        if (pIndex > GameControl.Instance.signDataArr.Length - 1)
        {
            pIndex = GameControl.Instance.signDataArr.Length - 1;
        }
        SignData pData = GameControl.Instance.signDataArr[pIndex];
        RedPacketControl.Instance.ShowTurntableRedPacket(float.Parse(pData.redNum), seeAd, AdSituation.cj_sign_in);
    }
}
