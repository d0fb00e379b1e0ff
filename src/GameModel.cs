/*
 * Plain serializable data holders for the farm game's JSON payloads: home counters, land and crop
 * settings, order progress, red packs and status replies. They carry no logic. Other classes fill
 * them from JSON and read their public fields by name; OrderControl, for example, builds a
 * LandListEntity with LitJson. A field name therefore has to match its JSON key.
 */
using System;

[Serializable]
public class AddCardEntity
{
    public int cardIndex;//index
    public int totalCards;
}

[Serializable]
public class GuideEntity
{
    public int status;
}

[Serializable]
public class HomeInfoEntity
{
    public int coins;//金币
    public int ore;//矿石
    public int cents;//金额
    public int subClockNum;//减少加速次数
    public int cloudSecond;//减少时间
    public int cloudNum;//剩余云朵数量
    public int boxNum;//宝箱数
    public int acceleratorsNum;//加速器个数
    public string imgUrl;//头像
    public int plantBoxNum;//作物宝箱数
    public int currentClockNum;//当前剩余次数
    public int maxClockNum;//最大次数
    public int subAcceleratorsVideoNum;
    public int subSeedVideoNum;
    public int acceleratorsVideoNum;
    public int lotteryNum;
    public int cloudMinute;
}
[Serializable]
public class HomeListEntity
{

    public HomeOrderEntity[] homeList;

}
[Serializable]
public class HomeOrderEntity
{
    public int id;
    public int ownNum;
    public int targetNum;
    public string name;
    public string imgUrl;
    public string cashStr;
}
[Serializable]
public class LandConfigList
{
    /// <summary>
    /// Growth step. The embedded land data in LoadIngGame lists nine of these per crop, with start
    /// rising from 1 to 96 and countdown never falling from one step to the next.
    /// </summary>
    public int start;
    public int countdown;
}
[Serializable]
public class LandEntity
{
    public int id;
    public string name;
    public int unlockPrice;//解锁价格
    public int seedPrice;//种子价格
    public int profit;//成长价格
    public int second;//成长时间秒数
    public int countDownSecond;//倒计时
    public int status;
    public int seedNum;//种植数量
    public int ownNum;
    public int targetNum;
    public string imgUrl;
    public int cloudSecond;
    public int acceleratorsSecond;
    public int guideStatus;
    public LandConfigList[] growList;//倒计时配置
    public int fruitNum; //水果数量数
    public int acceleratorsNum; //加速器数量
    public int targetVideoNum;
    public int currentVideoNum;
    public int stopSecond;
    public int coins;
    public int totalSecond;//总秒数
    public string coinsStr;//红包额
}

[Serializable]
public class LandListEntity
{
    /// <summary>
    /// One shape serves several replies. OrderControl reads status, orderLevel, awardCash and
    /// farmOrderDataList from it, while the land JSON in LoadIngGame fills only landList. Fields
    /// absent from a reply keep their defaults: 0 for numbers and null for arrays and strings.
    /// </summary>
    public int status;
    public int orderLevel;
    public string awardCash;
    public int rate;
    public int configNum;
    public float timeRate;
    /// <summary>
    /// Order entries reuse LandEntity. OrderControl overwrites each entry's name with a slot tag so
    /// that Order_item can match the entry to its slot.
    /// </summary>
    public LandEntity[] farmOrderDataList;
    public LandEntity[] landList;
    public LandEntity[] redPackList;
}

[Serializable]
public class OrderEntity
{
    public int id;
    public int ownNum;
    public int targetNum;
    public string imgUrl;
}
[Serializable]
public class PuzzleEntity
{
    public int totalCards;
}
[Serializable]
public class StatusEntity
{
    /// <summary>
    /// Reply used when an order is received; OrderControl reads awardCash from it to show the
    /// reward.
    /// </summary>
    public int id;
    public int status;
    public int num;
    public int cloudSecond;
    public int awardCash;
    public int type;
    public int needCoin;
    public int videoNum;
    public int awardNum;
    public int acceleratorsNum;
}
