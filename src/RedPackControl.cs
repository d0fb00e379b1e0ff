/*
 * Shows the red pack button's ready count or countdown, and opens or closes the red pack list.
 * Awake gets the current Android activity; Start asks it for the list. Each result goes to
 * onRedPackListResult, which keeps the array, counts packs whose countdown has reached zero, finds
 * the smallest countdown and sets isUpdate. The next Update then shows either the ready count or a
 * live countdown, and the countdown requests the list again when it ends. If the activity call
 * throws, a built-in JSON list goes through the same handler.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 红包点击控制
/// </summary>
public class RedPackControl : MonoBehaviour, GameListenerHelper.IRedPackListener
{

    /// <summary>
    /// Needs a CanvasGroup; alpha exactly 1 is read as "list open", and showRedpack and dissRedPack
    /// only ever write 1 or 0.
    /// </summary>
    public GameObject redpackListObj;
    public GameObject redpackNumImg;
    public Text redPackNumTv;
    public Text redPackTimeTv;
    private CanvasGroup m_CanvasGroup;
    private LandEntity[] redPack;
    private AndroidJavaObject mainActivity;
    /// <summary>
    /// Set by onRedPackListResult and cleared by Update, so the badge and timer are redrawn once
    /// per received list, in the next frame.
    /// </summary>
    private bool isUpdate = false;
    /// <summary>
    /// Smallest countDownSecond of the last list; it starts at 100000, so an empty list leaves it
    /// at 100000.
    /// </summary>
    private int minTime;
    /// <summary>
    /// Number of packs whose countDownSecond is zero or less.
    /// </summary>
    private int redPackNum;
    private int remainSecond = 0;
    /// <summary>
    /// Handle of the running redPackCountDown; setRedPackTime stops it before starting another, so
    /// only one coroutine writes redPackTimeTv.
    /// </summary>
    private Coroutine redPackTimeControl = null;
    /// <summary>
    /// redPackListDataUpdate sets 1 and redPackListData sets 2; onRedPackListResult opens the list
    /// only for 2.
    /// </summary>
    private int clickType = 1;//1为更新   2为消失出来

    public LandEntity[] getRedPackItem
    {
        get { return redPack; }
    }

    private void Awake()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mainActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    private void Start()
    {
        redPackListDataUpdate();
    }

    /// <summary>
    /// With the built-in list, 8 of 10 packs are at 0, so the badge shows "8" and the timer is
    /// cleared. With countdowns [10, 30], redPackNum is 0 and minTime 10, so the badge hides and a
    /// 10-second countdown starts.
    /// </summary>
    private void Update()
    {
        if (isUpdate == true)
        {
            isUpdate = false;
            if (redPackNum > 0)
            {
                //倒计时消失
                redPackTimeTv.text = "";
                //数字显示
                redpackNumImg.SetActive(true);
                redPackNumTv.text = redPackNum + "";
            }
            else
            {
                redPackNumTv.text = redPackNum + "";
                redpackNumImg.SetActive(false);
                setRedPackTime(minTime);
            }
        }
    }


    /// <summary>
    ///红包点击
    /// </summary>
    public void onClickRedPack()
    {
        Debug.Log("红包点击");
        if (redpackListObj.GetComponent<CanvasGroup>().alpha == 1)
        {
            Debug.Log("红包消失");
            dissRedPack(redpackListObj);
            GameObject.Find("GameManager").GetComponent<UnityToAndroid>().onEventUtil("click_redpack_dissmiss", "点击红包列表消失");
        }
        else
        {
            Debug.Log("红包出现");
            GameObject.Find("GameManager").GetComponent<UnityToAndroid>().onEventUtil("click_redpack_show", "点击红包列表展示");
            showRedpack(redpackListObj);
            // The panel is shown first, then a fresh list is requested with clickType 2; that
            // result calls showRedpack again, so updateRedpackItem is broadcast twice.
            redPackListData();
        }

    }


    /// <summary>
    /// 红包子item   领取按钮点击
    /// </summary>
    public void onClickRedPackReceive(int redPackId,string redPackMoneyNum)
    {
        GameObject.Find("GameManager").GetComponent<UnityToAndroid>().onEventUtil("click_redpack_item_"+ redPackId, "红包点击" + redPackId);
        Debug.Log("1111");
        try
        {
            // Toggles the list (normally closing it, since the item was clicked while open) before
            // asking the activity to handle the receipt.
            if (redpackListObj.GetComponent<CanvasGroup>().alpha == 1)
            {
                Debug.Log("22");
                dissRedPack(redpackListObj);

            }
            else
            {
                showRedpack(redpackListObj);
            }
           Debug.Log("11");
            //点击红包领取按钮
            mainActivity.Call("onRedPackReceive", redPackId,redPackMoneyNum);
        }
        catch (System.Exception e)
        {
            Debug.Log("onClickRedPack ERROR" + e.Message);
        }
    }

    /// <summary>
    /// 请求红包列表
    /// </summary>
    public void redPackListDataUpdate()
    {
        clickType = 1;
        try
        {
            mainActivity.Call("onGetRedPackList", new GameListenerHelper.ICallBackListener(this));
        }
        catch (System.Exception e)
        {
            // Fallback when the activity call throws: the built-in list goes through the same
            // handler as a real result.
            LandListEntity entity = JsonUtility.FromJson<LandListEntity>(GetDefaulData());
            onRedPackListResult(entity.redPackList);
            Debug.Log("onClickRedPack ERROR" + e.Message);
        }
    }

    /// <summary>
    /// 请求红包列表
    /// </summary>
    private void redPackListData()
    {
        clickType = 2;
        try
        {
            mainActivity.Call("onGetRedPackList", new GameListenerHelper.ICallBackListener(this));
        }
        catch (System.Exception e)
        {
            LandListEntity entity = JsonUtility.FromJson<LandListEntity>(GetDefaulData());
            onRedPackListResult(entity.redPackList);
            Debug.Log("onClickRedPack ERROR" + e.Message);
        }
    }
    /// <summary>
    /// redPackList must not be null, since its Length is read at once.
    /// </summary>
    public void onRedPackListResult(LandEntity[] redPackList)
    {
        redPack = redPackList;
        minTime = 100000;
        redPackNum = 0;
        Debug.Log(redPackList.Length);
        for (int i = 0; i < redPack.Length; i++)
        {
            if (redPack[i].countDownSecond < minTime)
            {
                minTime = redPack[i].countDownSecond;
            }
            if (redPack[i].countDownSecond <= 0)
            {
                redPackNum++;
            }
        }
        if (clickType == 2)
        {
            //请求成功 弹出红包列表
            GameObject.Find("GameManager").GetComponent<UnityToAndroid>().onEventUtil("show_redpack_list", "红包列表展示");
            showRedpack(redpackListObj);
        }
        // Set last, so Update sees the final minTime and redPackNum.
        isUpdate = true;
    }

    public void onError(string message)
    {

    }

    /// <summary>
    /// 设置红包时间
    /// </summary>
    /// <param name="second"></param>
    private void setRedPackTime(int second)
    {
        if (redPackTimeControl != null)
        {
            StopCoroutine(redPackTimeControl);
        }
        if (second <= 0)
        {
            redPackTimeTv.text = "";
        }
        else
        {
            redPackTimeTv.text = UnityUtil.getCountdown(second);
            redPackTimeControl = StartCoroutine(redPackCountDown(second));
        }
    }

    /// <summary>
    /// Uses real-time waits, so Time.timeScale does not slow it. With second = 2 the label shows 1,
    /// then 0; on the next tick it clears and requests the list again.
    /// </summary>
    IEnumerator redPackCountDown(int second)
    {
        remainSecond = second;
        while (remainSecond >= 0)
        {
            yield return new WaitForSecondsRealtime(1f);
            if (remainSecond <= 0)
            {
                redPackTimeTv.text = "";
                StopCoroutine(redPackTimeControl);
                if (redPackTimeControl != null)
                {
                    // The handle is cleared before redPackListDataUpdate, whose result may call
                    // setRedPackTime again.
                    redPackTimeControl = null;
                }
                redPackListDataUpdate();
            }
            else
            {
                remainSecond--;
                redPackTimeTv.text = UnityUtil.getCountdown(remainSecond);
            }
        }
    }

    /// <summary>
    /// 弹出红包列表
    /// </summary>
    private void showRedpack(GameObject obj)
    {
        m_CanvasGroup = obj.GetComponent<CanvasGroup>();
        m_CanvasGroup.alpha = 1;
        m_CanvasGroup.blocksRaycasts = true;
        // Sends updateRedpackItem(true) to this object and all its children; objects without that
        // method are skipped.
        transform.BroadcastMessage("updateRedpackItem",true, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// 关闭红包列表
    /// </summary>
    private void dissRedPack(GameObject obj)
    {
        // The list object stays active but turns invisible and stops catching clicks.
        m_CanvasGroup = obj.GetComponent<CanvasGroup>();
        m_CanvasGroup.alpha = 0;
        m_CanvasGroup.blocksRaycasts = false;
    }

    /// <summary>
    /// 获取red配置信息
    /// </summary>
    /// <returns></returns>
    private string GetDefaulData()
    {
        // Its field names must match those of LandEntity for JsonUtility to fill them.
        return @"{""redPackList"":[{""coins"":100,""countDownSecond"":10,""id"":1,""totalSecond"":180},{""coins"":100,""countDownSecond"":10,""id"":2,""totalSecond"":180},{""coins"":300,""countDownSecond"":0,""id"":3,""totalSecond"":300},{""coins"":500,""countDownSecond"":0,""id"":4,""totalSecond"":600},{""coins"":800,""countDownSecond"":0,""id"":5,""totalSecond"":1200},{""coins"":1000,""countDownSecond"":0,""id"":6,""totalSecond"":1800},{""coins"":1200,""countDownSecond"":0,""id"":7,""totalSecond"":3600},{""coins"":1500,""countDownSecond"":0,""id"":8,""totalSecond"":5400},{""coins"":1800,""countDownSecond"":0,""id"":9,""totalSecond"":7200},{""coins"":2000,""countDownSecond"":0,""id"":10,""totalSecond"":10800}]}";
    }
}
