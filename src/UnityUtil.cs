
public class UnityUtil
{
    /// <summary>
    /// 倒计时 时:分:秒，各两位，如 3725 为 "01:02:05"
    /// </summary>
    /// <param name="second"></param>
    /// <returns></returns>
    public static string getCountdown(int second)
    {
        return string.Format("{0:D2}:{1:D2}:{2:D2}", second / 3600, second % 3600 / 60, second % 60);
    }
}
