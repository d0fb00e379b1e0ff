/*
 * The host calls ICallBackListener's methods by name with a JSON string. Each method logs the
 * string, parses it with JsonUtility and passes the result to the one listener given at
 * construction, cast to the interface that has the matching result method. onError needs only
 * IErrorListener, which the other three listener interfaces extend.
 */
using UnityEngine;

/// <summary>
/// Android 回调接口：宿主把结果以 JSON 交给 ICallBackListener，由它解析后交给监听者
/// The host answers through ICallBackListener, which parses the JSON and hands it to the listener.
/// </summary>
public class GameListenerHelper
{
    public interface IErrorListener
    {
        void onError(string message);
    }

    public interface IOrderListener : IErrorListener
    {
        void onGetOrderListResult(LandListEntity order);
        void onOrderReceiveResult(StatusEntity order);
    }

    public interface IRedPackListener : IErrorListener
    {
        void onRedPackListResult(LandEntity[] redPackList);
    }

    public interface IHomeListener : IErrorListener
    {
        void onHomeResult(HomeInfoEntity home);
    }

    public class ICallBackListener : AndroidJavaProxy
    {
        private IErrorListener listener;

        /// <summary>
        /// The Java interface named here is the one whose methods the host calls on this proxy.
        /// </summary>
        public ICallBackListener(IErrorListener listener) : base("com.unity3d.player.ICallBackListener")
        {
            this.listener = listener;
        }

        //订单列表
        public void onGetOrderListResult(string json)
        {
            // The listener must implement IOrderListener for this reply and the next; otherwise
            // the cast throws InvalidCastException after the log line.
            Debug.Log("onGetOrderListResult" + json);
            ((IOrderListener)listener).onGetOrderListResult(JsonUtility.FromJson<LandListEntity>(json));
        }

        //领取订单
        public void onOrderReceiveResult(string json)
        {
            Debug.Log("onOrderReceiveResult" + json);
            ((IOrderListener)listener).onOrderReceiveResult(JsonUtility.FromJson<StatusEntity>(json));
        }

        //红包列表
        public void onRedPackListResult(string json)
        {
            // Red pack replies are parsed in the LandListEntity shape, and only their redPackList
            // array reaches the listener.
            Debug.Log("onRedPackListResult" + json);
            ((IRedPackListener)listener).onRedPackListResult(JsonUtility.FromJson<LandListEntity>(json).redPackList);
        }

        //首页信息
        public void onHomeResult(string json)
        {
            Debug.Log("onHomeResult" + json);
            ((IHomeListener)listener).onHomeResult(JsonUtility.FromJson<HomeInfoEntity>(json));
        }

        public void onError(string message)
        {
            Debug.Log("onError" + message);
            listener.onError(message);
        }
    }
}
