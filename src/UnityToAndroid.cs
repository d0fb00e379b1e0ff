using UnityEngine;

/// <summary>
/// Unity 调用 Android 的方法（挂在 GameManager 上）
/// The bridge to the host, on the object "GameManager".
/// </summary>
public class UnityToAndroid : MonoBehaviour
{
    private AndroidJavaObject mainActivity;

    private void Awake()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mainActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    /// <summary>
    /// 统计封装方法
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    public void onEventUtil(string key, string value)
    {
        try
        {
            mainActivity.Call("GameEvent", key, value);
        }
        catch (System.Exception e)
        {
            Debug.Log("onEventUtil ERROR" + e.Message);
        }
    }

    /// <summary>
    /// 打开订单列表
    /// </summary>
    public void onClickShowOrderList()
    {
        try
        {
            mainActivity.Call("onClickShowOrderList");
        }
        catch (System.Exception e)
        {
            Debug.Log("onClickShowOrderList ERROR" + e.Message);
        }
    }

    /// <summary>
    /// 订单全部完成，通知领取奖励
    /// </summary>
    public void OrderCollection()
    {
        try
        {
            mainActivity.Call("OrderCollection");
        }
        catch (System.Exception e)
        {
            Debug.Log("OrderCollection ERROR" + e.Message);
        }
    }
}
