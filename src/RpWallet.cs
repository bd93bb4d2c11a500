/*
 * Shows RedPacketControl's money with two decimals; for example, 0.5 is shown as 0.50.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 红包钱包：显示已领到的金额
/// </summary>
public class RpWallet : MonoBehaviour
{
    public Text moneyText;

    public void UpdateUi()
    {
        moneyText.text = RedPacketControl.Instance.mMoney.ToString("#0.00") + "元";
    }
}
