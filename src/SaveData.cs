/*
 * Lazily created singleton that keeps the music switch in PlayerPrefs under one fixed key: 0 is
 * on, 1 is off, and a missing key reads as 0, so music starts on.
 */
using UnityEngine;

public class SaveData 
{
    private string savaMusicKey = "MUSIC_KEY_TEST_1";
    private static SaveData instance;
    public static SaveData GetIns()
    {
        if (instance == null)
        {
            instance = new SaveData();
        }
        return instance;
    }

    /// <summary>
    /// 是否开启音乐0开1关
    /// </summary>
    /// <returns></returns>
    public int isOpenMusic()
    {
        return PlayerPrefs.GetInt(savaMusicKey,0);
    }

    /// <summary>
    /// 保存音乐开关 0开1关
    /// </summary>
    /// <param name="tag"></param>
    public void setMusicTag(int tag)
    {
        PlayerPrefs.SetInt(savaMusicKey, tag);
    }
}
