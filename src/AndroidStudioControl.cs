/*
 * A lazily created singleton that calls methods on the current Android activity, passing enum
 * names as strings. The activity is looked up on the first call and reused afterwards. It also
 * reads and writes the agreement flag in local storage, where "1" means agreed and anything else,
 * including the default "0", means not agreed.
 */
using UnityEngine;

/// <summary>
/// 调用安卓工程（当前Activity）的方法
/// </summary>
public class AndroidStudioControl
{
    private static AndroidStudioControl instance;
    public static AndroidStudioControl Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AndroidStudioControl();
            }
            return instance;
        }
    }

    private AndroidJavaObject activity;

    /// <summary>
    /// 是否已同意用户协议，同意一次后记在本地
    /// </summary>
    public bool isAgreenAgreement
    {
        get
        {
            return CCLocalData.Instance.GetLocalData(LocalDataName.isAgreenAgreement.ToString(), "0") == "1";
        }
    }

    private void CallActivity(string methodName, params object[] args)
    {
        if (activity == null)
        {
            // The lookup goes through UnityPlayer.currentActivity, which exists only under the
            // Android runtime.
            activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        }
        activity.Call(methodName, args);
    }

    /// <summary>
    /// 同意协议后移除启动页，并记下已同意
    /// </summary>
    public void SendRemoveInitAppLayout()
    {
        // The flag is saved before the activity call, so it stays set even if that call throws.
        CCLocalData.Instance.SetLocalData(LocalDataName.isAgreenAgreement.ToString(), "1");
        CallActivity("RemoveInitAppLayout");
    }

    public void SendTrackEventApi(AndroidTrackEventName name, string json = "")
    {
        // json defaults to an empty string when none is given.
        CallActivity("SendTrackEventApi", name.ToString(), json);
    }

    public void SendUserEventApi(AndroidUserEventName name, string json)
    {
        CallActivity("SendUserEventApi", name.ToString(), json);
    }

    public void SendShowUserAgreement()
    {
        CallActivity("ShowUserAgreement");
    }

    public void SendPrivacyAgreement()
    {
        CallActivity("ShowPrivacyAgreement");
    }

    public void SendShowAd(AdType type, AdSituation situation)
    {
        CallActivity("ShowAd", type.ToString(), situation.ToString());
    }

    public void SendCloseAd(AdType type, AdSituation situation)
    {
        CallActivity("CloseAd", type.ToString(), situation.ToString());
    }
}
