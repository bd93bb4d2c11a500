/*
 * Shows a reward window with an icon and an amount, and credits the amount as soon as the window
 * opens. Show swaps the ads, starts the light's endless rotation the first time only, and sets the
 * number. Closing refreshes both diamond displays and brings back the floating ad, but only for
 * gift rewards.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GetRewardMgr : MonoBehaviour
{
    public GameObject mParent;

    public GameObject mLight;
    public Image rewardImage;


    public ParticleSystem giftEffect;


    NumberPrefab numberPrefab;
    public GameObject numPosition;

    bool init;

    /// <summary>
    /// True only for gameGift rewards; read when the window closes.
    /// </summary>
    bool showSignFloatAd;

    public void Show(Sprite sprite, int num, DiamondType type)
    {
        AdControl.Instance.CloseAd(AdType.native_ad, AdSituation.cj_get_reward);
        AdControl.Instance.CloseAd(AdType.float_ad, AdSituation.cj_get_reward);
        AdControl.Instance.ShowAd(AdType.native_ad_banner, AdSituation.cj_get_reward);

        showSignFloatAd = false;
        switch (type)
        {
            case DiamondType.gameGift:
                showSignFloatAd = true;
                break;
            default:
                break;
        }


        WindowsControl.Instance.ShowTween(gameObject, mParent);

        // The light tween loops forever, so it is started on the first showing only.
        if (!init)
        {
            init = true;
            InitAnimation();
        }

        SoundControl.Instance.Play(SoundName.getitem, false);
        giftEffect.Play();
        rewardImage.sprite = sprite;

        SetNumValue(num);

        // Credited when the window opens, not when it closes.
        DiamondControl.Instance.UpdateDiamondNum(num, type);
    }


    void InitAnimation()
    {
        Tweener tweener = mLight.transform.DOLocalRotate(new Vector3(0f, 0f, -360), 60f, RotateMode.FastBeyond360);
        tweener.SetEase(Ease.Linear);
        tweener.SetLoops(-1);
    }


    void SetNumValue(int num)
    {
        if (numberPrefab == null)
        {
            // The number display is created once and reused on later showings.
            numberPrefab = NumberControl.Instance.CreateNumberPrefab(120, 120, 35, NumberType.luckDraw, numPosition.transform);
        }
        numberPrefab.SetNumValue(num, true);
    }


    public void CloseBtnOnClickEvent()
    {
        SoundControl.Instance.Play(SoundName.button, false);
        rewardImage.sprite = null;
        MainModelControl.Instance.DynamicUpdateDiamondNum();
        GameModelControl.Instance.diamondModelMgr.UpdateDiamondNum();

        if (showSignFloatAd)
        {
            AdControl.Instance.ShowAd(AdType.float_ad, AdSituation.cj_main_interface);
        }

        WindowsControl.Instance.CloseTween(gameObject, mParent);

    }


}
