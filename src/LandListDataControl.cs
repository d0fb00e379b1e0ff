using UnityEngine;

/// <summary>
/// 土地列表数据，首次 GetIns 时创建的单例
/// Keeps the land list with PlayerPrefs; one shared instance created on the first GetIns call.
/// </summary>
public class LandListDataControl
{
    private string saveLandListKey = "LAND_LIST_KEY";
    private static LandListDataControl instance;
    public static LandListDataControl GetIns()
    {
        if (instance == null)
        {
            instance = new LandListDataControl();
        }
        return instance;
    }

    /// <summary>
    /// 保存土地列表
    /// </summary>
    /// <param name="json"></param>
    public void saveLandListJson(string json)
    {
        PlayerPrefs.SetString(saveLandListKey, json);
    }
}
