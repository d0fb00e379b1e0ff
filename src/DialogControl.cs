using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 弹窗控制（挂在 dialog 上）
/// The dialogs, on the object "dialog".
/// </summary>
public class DialogControl : MonoBehaviour
{
    public GameObject orderSuccessDialog;//订单完成弹窗
    public GameObject orderReceiveDialog;//领取订单奖励弹窗
    public Text orderReceiveTv;//领取金额文字
    public Text cloudNumTv;//云朵数量文字
    private int cloudSpeedNum;

    /// <summary>
    /// 云朵数量
    /// </summary>
    public int CloudSpeedNum
    {
        get { return cloudSpeedNum; }
        set
        {
            cloudSpeedNum = value;
            cloudNumTv.text = value + "";
        }
    }

    /// <summary>
    /// 关闭订单完成弹窗
    /// </summary>
    public void closeOrderSuccess()
    {
        orderSuccessDialog.SetActive(false);
    }

    /// <summary>
    /// 显示领取订单奖励弹窗
    /// </summary>
    /// <param name="awardCash"></param>
    public void showOrderReceiveDialog(int awardCash)
    {
        orderReceiveDialog.SetActive(true);
        orderReceiveTv.text = "获得" + awardCash + "元";
    }
}
