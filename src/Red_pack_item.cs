/*
 * One red pack slot with a countdown label. updateRedpackItem reads the pack array from
 * RedPackControl, picks this slot's entry by the number in its tag and starts the countdown. A
 * click forwards the pack's id and coinsStr to RedPackControl only once remainSecond has reached
 * 0. OnDisable stops a running countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Red_pack_item : MonoBehaviour
{

    public Text red_pack_timeTv;
    LandEntity[] redPackItem;
    int index;
    int remainSecond = 0;
    Coroutine redPackTimeControl;

    private void OnEnable()
    {
    }

    /// <summary>
    /// 刷新红包
    /// </summary>
    public void updateRedpackItem()
    {
        redPackItem = GameObject.Find("RedPackList").GetComponent<RedPackControl>().getRedPackItem;
        // Nothing is set unless the array has at least 10 entries, so tags 0 to 9 always index
        // inside it.
        if (redPackItem != null && redPackItem.Length >= 10)
        {
            try
            {
                // TryParse does not throw; a tag that is not a number leaves index at 0.
                int.TryParse(this.tag, out this.index);
            }
            catch (System.Exception)
            {
                index = 0;
            }
            // Cleared first so a pack with no countdown left is claimable at once, since no
            // coroutine then sets it.
            remainSecond = 0;
            setRedPackTime(redPackItem[index].countDownSecond);
        }


    }

    //kill协同
    private void OnDisable()
    {
        if (redPackTimeControl != null)
        {
            Debug.Log("wxwOnDisable" + transform.tag);
            StopCoroutine(redPackTimeControl);
        }

    }
    /// <summary>
    /// 点击红包领取
    /// </summary>
    public void onClickRedPackItem()
    {
        if (redPackItem != null)
        {
            Debug.Log("红包item" + redPackItem[index].id);
        }
        if (remainSecond <= 0 && redPackItem != null)
        {
            GameObject.Find("RedPackList").GetComponent<RedPackControl>().onClickRedPackReceive(redPackItem[index].id,redPackItem[index].coinsStr);
        }
        else
        {

            Debug.Log("红包还在倒计时");
        }

    }

    //红包倒计时或拆开
    public void setRedPackTime(int second)
    {
        if (redPackTimeControl != null)
        {
            StopCoroutine(redPackTimeControl);
        }
        if (second <= 0)
        {
            red_pack_timeTv.text = "拆开";


        }
        else
        {

            red_pack_timeTv.text = UnityUtil.getCountdown(second);
            redPackTimeControl = StartCoroutine(redPackCountDown(second));
        }

    }
    IEnumerator redPackCountDown(int second)
    {
        remainSecond = second;
        // Each real-time second lowers remainSecond and redraws it. The tick after it hits 0 shows
        // the open label and ends the coroutine. Example: starting at 2, the label shows 1, then
        // 0, then the open label after the third second. Clicks work from the moment 0 is reached.
        while (remainSecond >= 0)
        {
            yield return new WaitForSecondsRealtime(1);
            if (remainSecond <= 0)
            {
                remainSecond = 0;
                red_pack_timeTv.text = "拆开";
                StopCoroutine(redPackTimeControl);
                if (redPackTimeControl != null)
                {
                    redPackTimeControl = null;
                }

            }
            else
            {
                remainSecond--;
                red_pack_timeTv.text = UnityUtil.getCountdown(remainSecond);
            }

        }
    }
}
