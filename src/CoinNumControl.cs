
/// <summary>
/// 首页数量，首次 GetIns 时创建的单例
/// Counts from the home info, one shared instance created on the first GetIns call.
/// </summary>
public class CoinNumControl
{
    private static CoinNumControl instance;
    public static CoinNumControl GetIns()
    {
        if (instance == null)
        {
            instance = new CoinNumControl();
        }
        return instance;
    }

    public int getRemainRewardNum { get; set; }//剩余红包次数
    public int getSubAcceleratorsVideoNum { get; set; }
    public int getAcceleratorsVideoBottleNum { get; set; }
    public int getSubSeedVideoNum { get; set; }
    public int getMyCoin { get; set; }//金币
}
