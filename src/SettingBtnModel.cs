/*
 * Animates one on/off toggle in the settings panel. SetState swaps its sprites from SettingMgr's
 * lists (index 1 on, 0 off) and slides the knob to the other side. The button stays disabled until
 * the 0.2 s slide completes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SettingBtnModel : MonoBehaviour
{
    public bool isOpen = false;
    public SettingMgr settingMgr;
    public Button btn;
    public Image btnImage;
    public Image pointBtnImage;

    private Vector3 pointBtnClosePos = new Vector3(-30, -0.64f, 0);
    private Vector3 pointBtnOpenPos = new Vector3(30, -0.64f, 0);

    public void SetState(bool open)
    {
        // A call with the current state does nothing. Because isOpen starts false, the first
        // SetState(false) leaves the look set in the scene.
        if (isOpen == open)
        {
            return;
        }
        isOpen = open;
        btn.interactable = false;
        if (isOpen)
        {
            btnImage.sprite = settingMgr.btnImageList[1];
            pointBtnImage.sprite = settingMgr.pointBtnImageList[1];
            pointBtnImage.transform.localPosition = pointBtnClosePos;
            pointBtnImage.transform.DOLocalMove(pointBtnOpenPos, 0.2f, false).OnComplete(() => { btn.interactable = true; });
        }
        else
        {
            btnImage.sprite = settingMgr.btnImageList[0];
            pointBtnImage.sprite = settingMgr.pointBtnImageList[0];
            pointBtnImage.transform.localPosition = pointBtnOpenPos;
            pointBtnImage.transform.DOLocalMove(pointBtnClosePos, 0.2f, false).OnComplete(() => { btn.interactable = true; });
        }
    }
}
