/*
 * Drives the home screen header. Awake gets the Android activity and applies the saved music
 * switch. getHomeInfo asks the activity for home data; onHomeResult hands the data to a coroutine
 * that copies counts into CoinNumControl and this object, fills the labels, passes cloudNum to
 * DialogControl, restarts the cloud speed-up countdown and loads the header image. Update swaps
 * between two red pack objects depending on whether rewards remain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TitleControl : MonoBehaviour,GameListenerHelper.IHomeListener
{
    private int acceleratorsNum;
    private int boxNum;//农场宝箱数量
    /// <summary>
    /// Mirrors home.plantBoxNum, the same value stored in CoinNumControl.getRemainRewardNum.
    /// </summary>
    private int bottomRedPackNum;//红包次数
    public RawImage image;
    public Text moneyNumTv;
    public Text coinNumTv;
    public Text subClockNumTv;
    public Text cloudSpeedTimeTv;
    public Text lotteryTv;
    public Image timeBg;
    public GameObject redPackNumOBJ;
    public GameObject redPackNumOBJOK;
    public Image musicOpenImg;
    public Image musicCloseImg;
    public GameObject musicPlayer;
    private AndroidJavaObject mainActivity;
    private string moneyValue = "";
    private string coinValue = "";
    private string subClockValue = "";
    private bool isLoadSuccess = false;
    private int remainSecond = 0;
    /// <summary>
    /// Handle of the running timeConteller; each home result stops it before starting another.
    /// </summary>
    private Coroutine timeControl = null;

    private HomeInfoEntity tempHomeInfo;

    public int AcceleratordNum {
        get { return acceleratorsNum; }
        set { acceleratorsNum = value; }
    }

    public int getBoxNum
    {
        get { return boxNum; }
        set { boxNum = value; }
    }
    public int getBottomRedPackNum
    {
        get { return bottomRedPackNum; }
    }

    private void Awake()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mainActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        initSound();
    }
    void Start()
    {
    }
    /// <summary>
    /// 初始化音乐
    /// </summary>
    private void initSound()
    {
        // 0 plays the musicPlayer AudioSource and shows the "open" image; any other stored value
        // pauses it and shows the "closed" image.
        if (SaveData.GetIns().isOpenMusic()==0)
        {
            musicPlayer.GetComponent<AudioSource>().Play();
            musicCloseImg.gameObject.SetActive(false);
            musicOpenImg.gameObject.SetActive(true);
        }
        else
        {
            musicPlayer.GetComponent<AudioSource>().Pause();
            musicCloseImg.gameObject.SetActive(true);
            musicOpenImg.gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        // The activeSelf checks mean SetActive is called only when the state flips, not every
        // frame.
        if (CoinNumControl.GetIns().getRemainRewardNum > 0)
        {
            if (redPackNumOBJ.activeSelf == false)
            {
                redPackNumOBJ.SetActive(true);
            }
            if (redPackNumOBJOK.activeSelf == true)
            {
                redPackNumOBJOK.SetActive(false);
            }
        }
        else
        {
            if (redPackNumOBJ.activeSelf == true)
            {
                redPackNumOBJ.SetActive(false);
            }
            if (redPackNumOBJOK.activeSelf == false)
            {
                redPackNumOBJOK.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 0开1关
    /// </summary>
    /// <param name="isOpen"></param>
    public void onClickMusic(int isOpen)
    {
        if (isOpen == 0)
        {
            musicPlayer.GetComponent<AudioSource>().Play();
            musicCloseImg.gameObject.SetActive(false);
            musicOpenImg.gameObject.SetActive(true);
            GameObject.Find("GameManager").GetComponent<UnityToAndroid>().onEventUtil("sound_on" , "开声音按钮点击");
        }
        else
        {
            musicPlayer.GetComponent<AudioSource>().Pause();
            musicCloseImg.gameObject.SetActive(true);
            musicOpenImg.gameObject.SetActive(false);
            GameObject.Find("GameManager").GetComponent<UnityToAndroid>().onEventUtil("sound_off", "关声音按钮点击");
        }
        SaveData.GetIns().setMusicTag(isOpen);
    }

    /// <summary>
    /// A thrown call is only logged; onError is not called, so the labels keep their current text.
    /// </summary>
    public void getHomeInfo()
    {
        Debug.Log("首页信息方法");
        try
        {
            mainActivity.Call("getHomeInfo", new GameListenerHelper.ICallBackListener(this));
        }
        catch (System.Exception e)
        {
            Debug.Log("getTitleData ERROR" + e.Message);
        }
    }

    public void onHomeResult(HomeInfoEntity home)
    {
        StartCoroutine(updateHomeData(home));
    }

    IEnumerator updateHomeData(HomeInfoEntity home)
    {
        // Waits one frame before touching scene objects.
        yield return null;
        CoinNumControl.GetIns().getSubAcceleratorsVideoNum = home.subAcceleratorsVideoNum;
        CoinNumControl.GetIns().getAcceleratorsVideoBottleNum = home.acceleratorsVideoNum;
        CoinNumControl.GetIns().getSubSeedVideoNum = home.subSeedVideoNum;

        CoinNumControl.GetIns().getRemainRewardNum = home.plantBoxNum;
        bottomRedPackNum = home.plantBoxNum;
        Debug.Log("首页加速剂次数" + home.acceleratorsNum);
        acceleratorsNum = home.acceleratorsNum;
        boxNum = home.boxNum;
        Debug.Log("coin_num" + home.coins);
        CoinNumControl.GetIns().getMyCoin = home.coins;
        coinValue = home.coins + "";
        Debug.Log("moneyNum" + home.cents);
        // Cents become yuan through float division: 1234 gives "12.34", and 100 gives "1".
        moneyValue = (home.cents / 100f) + "";
        Debug.Log("subClockNum" + home.subClockNum);
        // Zero or less shows 已打卡; otherwise, for example, 3 shows 差3次.
        if (home.subClockNum <= 0)
        {
            subClockValue = "已打卡";
        }
        else
        {
            subClockValue = "差" + home.subClockNum + "次";
        }
        coinNumTv.text = coinValue;
        moneyNumTv.text = moneyValue+"元";
        lotteryTv.text = home.lotteryNum + "";
        subClockNumTv.text = subClockValue;
        Debug.Log("cloudNum" + home.cloudNum);
        // Needs an active scene object named "dialog" that carries DialogControl.
        GameObject.Find("dialog").GetComponent<DialogControl>().CloudSpeedNum = home.cloudNum;
        // Stop the running timer so only one coroutine counts down remainSecond.
        if (timeControl != null)
        {
            StopCoroutine(timeControl);
        }
        remainSecond = home.cloudSecond;
        // remainSecond is overwritten even when the value is not positive; then the background is
        // only hidden and no timer runs.
        if ( home.cloudSecond > 0)
        {
            cloudSpeedTimeTv.text = UnityUtil.getCountdown(remainSecond);
            timeBg.gameObject.SetActive(true);
            timeControl = StartCoroutine(timeConteller());
        }
        else
        {
            timeBg.gameObject.SetActive(false);
        }
        if (home.imgUrl != null)
        {
            if (null==image)
            {
                // When the image field is unassigned, the RawImage on this object is used.
                image = GetComponent<RawImage>();
            }
           
            try
            {
                // Each home result with a URL adds another LoadImageHelper to this object.
                gameObject.AddComponent<LoadImageHelper>().LoadImage(image, home.imgUrl);
            }
            catch (System.Exception)
            {
                Debug.Log( "LoadImage ERROR");
            }

        }
    }
    /// <summary>
    /// Shares remainSecond with the running timer, so setting it changes what the next tick shows.
    /// </summary>
    public int CloudSpeedTime
    {
        get { return remainSecond; }
        set { remainSecond = value; }
    }

    IEnumerator timeConteller()
    {
       
        // With remainSecond = 2 the label shows 1, then 0; the tick after that hides the timer
        // background.
        while ( remainSecond >= 0)
        {
            yield return new WaitForSecondsRealtime(1f);
            // When already at 0, the coroutine hides the background and stops itself; the label
            // line below still runs once before it halts at the next yield.
            if ( remainSecond <= 0)
            {
                timeBg.gameObject.SetActive(false);
                StopCoroutine(timeControl);
            }
            else
            {
                remainSecond--;
            }
            cloudSpeedTimeTv.text = UnityUtil.getCountdown(remainSecond);
        }
    }

    /// <summary>
    /// Resets only the money, coin and clock-in labels; the lottery label and timer keep their
    /// values.
    /// </summary>
    public void onError(string message)
    {
        moneyNumTv.text = "0元";
        coinNumTv.text = "0";
        subClockNumTv.text = "0";
    }
}
