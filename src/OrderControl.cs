/*
 * Drives the order panel. It fetches the current orders from the Android activity, shows up to
 * four of them in the orderListGame slots, counts harvested crops toward them and claims the
 * reward once all are met. getOrderData passes a callback listener wrapping this object.
 * onGetOrderListResult only stores the reply in tempLandListEntity and raises isUpdateSuccess; the
 * next Update then starts updateOrderList. editHomeList edits that stored entity in place.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OrderControl : MonoBehaviour, GameListenerHelper.IOrderListener
{

    public Text orderLevelTv;//订单start图标
    public Text getMoneyBtnTv;//领取时文案
    public GameObject order_item;//生成的订单区域
    public GameObject[] orderListGame;//放订单item区域
    /// <summary>
    /// Tags of the four order slots. updateOrderList writes them into entry names by position, so
    /// each Order_item accepts only its own entry.
    /// </summary>
    private string[] orderTag = { "order_1", "order_2", "order_3", "order_4" };

    //预设订单的四个坐标
    private float[] wareItemX = { -170f, -55f, 60f, 170f };
    private float[] wareItemY = { 20f, 20f, 20f, 20f };
    private float[] orderListItemY = { 150f, -50f, 50f, -150f };
    /// <summary>
    /// Copied from the reply's status. A value of 1 makes a click on the panel log the completion
    /// event; any other value opens the order list.
    /// </summary>
    private int type = 1;
    private bool isUpdateSuccess = false;
    private LandListEntity tempLandListEntity;
    /// <summary>
    /// Current Android activity, fetched in Awake so every call on it already has a target by the
    /// time Start runs.
    /// </summary>
    private AndroidJavaObject mainActivity;
    private int orderLevelNum;
    private string orderMoneyNum;
    private LandEntity[] orderList;
    private void Awake()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mainActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }
    void Start()
    {
        getOrderData();

    }
    /// <summary>
    /// Runs the UI refresh for data handed over by onGetOrderListResult. The flag is cleared right
    /// after the coroutine starts, so one reply causes one refresh.
    /// </summary>
    private void Update()
    {

        if (isUpdateSuccess)
        {
            StartCoroutine(updateOrderList(tempLandListEntity));
            isUpdateSuccess = false;
        }
    }
    //点击订单打开详情
    public void onClickOrderDialog()
    {
        try
        {
            if (type == 1)
            {
                GameObject.Find("GameManager").GetComponent<UnityToAndroid>().onEventUtil("show_complete_order_level_" + orderLevelNum, "完成" + orderLevelNum + "级订单");
            }
            else
            {
                GameObject.Find("GameManager").GetComponent<UnityToAndroid>().onClickShowOrderList();
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("onClickOrderDialog Error" + e.Message);
        }

    }

    /// <summary>
    /// 获取订单接口
    /// </summary>
    public void getOrderData()
    {
        try
        {
            mainActivity.Call("getOrderData", new GameListenerHelper.ICallBackListener(this));
        }
        catch (System.Exception e)
        {
            Debug.Log("getOrderData ERROR" + e.Message);
        // Fallback reply used when the activity call throws. It has four orders at level 0 and no
        // status, so type becomes 0 after the refresh.
        var str= "{\"orderLevel\":0,\"farmOrderDataList\":[ {\"id\":1,\"ownNum\":1,\"targetNum\":3,\"imgUrl\":null},{\"id\":2,\"ownNum\":2,\"targetNum\":1,\"imgUrl\":null},{\"id\":3,\"ownNum\":0,\"targetNum\":1,\"imgUrl\":null},{\"id\":4,\"ownNum\":3,\"targetNum\":1,\"imgUrl\":null}],\"awardCash\":null}";
            LandListEntity order=LitJson.JsonMapper.ToObject<LandListEntity>(new LitJson.JsonReader(str));
            onGetOrderListResult(order);
        }
    }

    /// <summary>
    /// 领取订单接口
    /// </summary>
    public void getReceiveOrder()
    {
        try
        {
            mainActivity.Call("getOrderReceive", new GameListenerHelper.ICallBackListener(this));
            // The event is sent only after the request call returns; if the call throws, neither
            // the request nor the event happens.
            GameObject.Find("GameManager").GetComponent<UnityToAndroid>().onEventUtil("click_receive_reward_order_level_" + orderLevelNum, "领取"+ orderLevelNum + "级订单");
        }
        catch (System.Exception e)
        {
 
            Debug.Log("getOrderReceive ERROR" + e.Message);
        }
    } 
    public LandEntity[] getOrderItem
    {
        get
        {
            return orderList;
        }
    }

    /// <summary>
    /// Callback from the listener. It stores the reply and leaves the drawing to Update.
    /// </summary>
    public void onGetOrderListResult(LandListEntity order)
    {
        tempLandListEntity = order;
        isUpdateSuccess = true;

    }

    public void onError(string message)
    {
    }

    /// <summary>
    /// 领取订单数据
    /// </summary>
    /// <param name="order"></param>
    public void onOrderReceiveResult(StatusEntity order)
    {

        // The claimed order is replaced by a fresh fetch, whose result again arrives through
        // onGetOrderListResult.
        getOrderData();
        GameObject.Find("dialog").GetComponent<DialogControl>().closeOrderSuccess();
        GameObject.Find("dialog").GetComponent<DialogControl>().showOrderReceiveDialog(order.awardCash);
        GameObject.Find("TitleView").GetComponent<TitleControl>().getHomeInfo();
        Debug.Log("领取订单成功" + order.awardCash);
    }

    private IEnumerator updateOrderList(LandListEntity order)
    {
        yield return null;
        type = order.status;
        orderLevelTv.text = "完成" + order.orderLevel + "级订单";
        getMoneyBtnTv.text = "获得" + order.awardCash + "元";
        Debug.Log("订单 数据"+order.farmOrderDataList.Length);

        orderLevelNum = order.orderLevel;
        Debug.Log("size" + order.farmOrderDataList.Length);
        if (order != null)
        {
            orderList = order.farmOrderDataList;
            
            // Only the first four entries are shown, since there are four tags and four slots.
            // With fewer entries, the remaining slots are left untouched.
            if (orderList.Length < 4)
            {
                for (int i = 0; i < orderList.Length; i++)
                {
                    orderList[i].name = orderTag[i];
                    orderListGame[i].GetComponent<Order_item>().setOrderItemShow();
                    orderListGame[i].GetComponent<Order_item>().updateOrderItem(orderList[i]);
                }
            }
            else
            {
                for (int i = 0; i < 4; i++)
                {
                    orderList[i].name = orderTag[i];
                    orderListGame[i].GetComponent<Order_item>().setOrderItemShow();
                    orderListGame[i].GetComponent<Order_item>().updateOrderItem(orderList[i]);
                }
            }
        }

    }
    /// <summary>
    /// ids is zero-based while order ids start at 1, so ids 0 counts toward order id 1. The
    /// matching entry's ownNum is raised and redrawn. isfull stays 1 only if every entry then has
    /// ownNum of at least targetNum. Example: with targets 3 and 1, owns 2 and 1 and ids 0, the
    /// first entry reaches 3 of 3, both are met and OrderCollection is called. An empty list also
    /// leaves isfull at 1.
    /// </summary>
    public void editHomeList(int ids)
    {
        if (tempLandListEntity != null)
        {
            int id = ids + 1;
            // This array is the stored entity's own, so the increment below changes
            // tempLandListEntity too.
            orderList = tempLandListEntity.farmOrderDataList;
            int isfull = 1;
            for (int i = 0; i < orderList.Length; i++)
            {
                Debug.Log("editHomeList id" + id);
                if (orderList[i].id == id)
                {
                    orderList[i].ownNum = orderList[i].ownNum + 1;
                    StartCoroutine(updateOrderList(tempLandListEntity));
                }

                if (orderList[i].ownNum < orderList[i].targetNum)
                {
                    Debug.Log("i" + i);
                    isfull = 0;
                }
            }
            if (isfull == 1)
            {
                Debug.Log("全部满了，等待调领取奖励接口");
                GameObject.Find("GameManager").GetComponent<UnityToAndroid>().OrderCollection();//调用领取奖励

            }
        }
    }
    #region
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
    #endregion
}
