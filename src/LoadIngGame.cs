/*
 * Shows a loading bar while the land list is fetched and the "FramGame" scene is loaded. Start
 * asks the current Android activity for the land list. If that call throws, an embedded JSON list
 * is passed straight to loadLandListSuccess. That method stores the JSON in LandListDataControl
 * before starting loadScene. loadScene drives the bar from the async load progress and lets the
 * scene switch only once loading reaches its held point.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadIngGame : MonoBehaviour
{
    //进度条
    public Image loading_index;
    /// <summary>
    /// Handle to the scene load. It is set in loadScene and polled every frame until isDone.
    /// </summary>
    AsyncOperation async;
    //进度值
    float progressValue;

    private void Start()
    {
        // The Unity player's current activity is the Java object that receives the request. These
        // two lines sit outside the try, so only a failure of the Call itself reaches the
        // fallback.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        try
        {
            jo.Call("getListLandNew", 1);
        }
        catch
        { 
            // Fallback land list used when the activity call fails. It holds nine crops with ids 1
            // to 9, each with a nine-step growList, and goes through loadLandListSuccess like any
            // other JSON.
            var landListStr = "{\"landList\":[{\"id\":1,\"name\":\"白菜\",\"unlockPrice\":0,\"seedPrice\":5,\"profit\":7,\"second\":60,\"countDownSecond\":0,\"status\":3,\"seedNum\":0,\"cloudSecond\":10,\"acceleratorsSecond\":5,\"guideStatus\":0,\"growList\":[{\"start\":1,\"countdown\":60},{\"start\":31,\"countdown\":120},{\"start\":41,\"countdown\":300},{\"start\":46,\"countdown\":480},{\"start\":51,\"countdown\":600},{\"start\":71,\"countdown\":720},{\"start\":81,\"countdown\":900},{\"start\":91,\"countdown\":1200},{\"start\":96,\"countdown\":1800}],\"fruitNum\":45,\"acceleratorsNum\":0},{\"id\":2,\"name\":\"番茄\",\"unlockPrice\":5,\"seedPrice\":10,\"profit\":15,\"second\":120,\"countDownSecond\":0,\"status\":1,\"seedNum\":0,\"cloudSecond\":10,\"acceleratorsSecond\":5,\"guideStatus\":0,\"growList\":[{\"start\":1,\"countdown\":120},{\"start\":31,\"countdown\":240},{\"start\":41,\"countdown\":360},{\"start\":46,\"countdown\":480},{\"start\":51,\"countdown\":600},{\"start\":71,\"countdown\":900},{\"start\":81,\"countdown\":1200},{\"start\":91,\"countdown\":1200},{\"start\":96,\"countdown\":1800}],\"fruitNum\":47,\"acceleratorsNum\":0},{\"id\":3,\"name\":\"南瓜\",\"unlockPrice\":10,\"seedPrice\":20,\"profit\":32,\"second\":240,\"countDownSecond\":0,\"status\":1,\"seedNum\":0,\"cloudSecond\":10,\"acceleratorsSecond\":5,\"guideStatus\":0,\"growList\":[{\"start\":1,\"countdown\":240},{\"start\":31,\"countdown\":360},{\"start\":41,\"countdown\":480},{\"start\":46,\"countdown\":600},{\"start\":51,\"countdown\":600},{\"start\":71,\"countdown\":720},{\"start\":81,\"countdown\":900},{\"start\":91,\"countdown\":1200},{\"start\":96,\"countdown\":1800}],\"fruitNum\":38,\"acceleratorsNum\":0},{\"id\":4,\"name\":\"萝卜\",\"unlockPrice\":50,\"seedPrice\":30,\"profit\":51,\"second\":480,\"countDownSecond\":0,\"status\":3,\"seedNum\":0,\"cloudSecond\":10,\"acceleratorsSecond\":5,\"guideStatus\":0,\"growList\":[{\"start\":1,\"countdown\":480},{\"start\":31,\"countdown\":480},{\"start\":41,\"countdown\":600},{\"start\":46,\"countdown\":600},{\"start\":51,\"countdown\":720},{\"start\":71,\"countdown\":900},{\"start\":81,\"countdown\":1200},{\"start\":91,\"countdown\":1500},{\"start\":96,\"countdown\":1800}],\"fruitNum\":34,\"acceleratorsNum\":0},{\"id\":5,\"name\":\"玉米\",\"unlockPrice\":100,\"seedPrice\":50,\"profit\":90,\"second\":600,\"countDownSecond\":0,\"status\":3,\"seedNum\":0,\"cloudSecond\":10,\"acceleratorsSecond\":5,\"guideStatus\":0,\"growList\":[{\"start\":1,\"countdown\":600},{\"start\":31,\"countdown\":720},{\"start\":41,\"countdown\":900},{\"start\":46,\"countdown\":1200},{\"start\":51,\"countdown\":1500},{\"start\":71,\"countdown\":1800},{\"start\":81,\"countdown\":2700},{\"start\":91,\"countdown\":3600},{\"start\":96,\"countdown\":7200}],\"fruitNum\":38,\"acceleratorsNum\":0},{\"id\":6,\"name\":\"茄子\",\"unlockPrice\":200,\"seedPrice\":80,\"profit\":144,\"second\":720,\"countDownSecond\":0,\"status\":3,\"seedNum\":0,\"cloudSecond\":10,\"acceleratorsSecond\":5,\"guideStatus\":0,\"growList\":[{\"start\":1,\"countdown\":720},{\"start\":31,\"countdown\":900},{\"start\":41,\"countdown\":1200},{\"start\":46,\"countdown\":1500},{\"start\":51,\"countdown\":1800},{\"start\":71,\"countdown\":2400},{\"start\":81,\"countdown\":3600},{\"start\":91,\"countdown\":7200},{\"start\":96,\"countdown\":10800}],\"fruitNum\":32,\"acceleratorsNum\":0},{\"id\":7,\"name\":\"西瓜\",\"unlockPrice\":300,\"seedPrice\":100,\"profit\":180,\"second\":900,\"countDownSecond\":0,\"status\":3,\"seedNum\":0,\"cloudSecond\":10,\"acceleratorsSecond\":5,\"guideStatus\":0,\"growList\":[{\"start\":1,\"countdown\":900},{\"start\":31,\"countdown\":1200},{\"start\":41,\"countdown\":1500},{\"start\":46,\"countdown\":1800},{\"start\":51,\"countdown\":2400},{\"start\":71,\"countdown\":3600},{\"start\":81,\"countdown\":5400},{\"start\":91,\"countdown\":7200},{\"start\":96,\"countdown\":10800}],\"fruitNum\":20,\"acceleratorsNum\":0},{\"id\":8,\"name\":\"葡萄\",\"unlockPrice\":500,\"seedPrice\":200,\"profit\":360,\"second\":1200,\"countDownSecond\":0,\"status\":3,\"seedNum\":0,\"cloudSecond\":10,\"acceleratorsSecond\":5,\"guideStatus\":0,\"growList\":[{\"start\":1,\"countdown\":1200},{\"start\":31,\"countdown\":1500},{\"start\":41,\"countdown\":1800},{\"start\":46,\"countdown\":2400},{\"start\":51,\"countdown\":3600},{\"start\":71,\"countdown\":5400},{\"start\":81,\"countdown\":7200},{\"start\":91,\"countdown\":10800},{\"start\":96,\"countdown\":14400}],\"fruitNum\":18,\"acceleratorsNum\":0},{\"id\":9,\"name\":\"草莓\",\"unlockPrice\":1000,\"seedPrice\":300,\"profit\":540,\"second\":1500,\"countDownSecond\":0,\"status\":3,\"seedNum\":0,\"cloudSecond\":10,\"acceleratorsSecond\":5,\"guideStatus\":0,\"growList\":[{\"start\":1,\"countdown\":1500},{\"start\":31,\"countdown\":1800},{\"start\":41,\"countdown\":2400},{\"start\":46,\"countdown\":3600},{\"start\":51,\"countdown\":5400},{\"start\":71,\"countdown\":7200},{\"start\":81,\"countdown\":10800},{\"start\":91,\"countdown\":14400},{\"start\":96,\"countdown\":21600}],\"fruitNum\":16,\"acceleratorsNum\":0}]}";
            loadLandListSuccess(landListStr);
        }
    }
    /// <summary>
    /// Public, so it can be called from outside this class as well as from the fallback in Start.
    /// Saving comes before the scene load starts, so the stored JSON already exists when FramGame
    /// activates.
    /// </summary>
    public void loadLandListSuccess(string json)
    {
        Debug.Log("LoadIng data Json:" + json);
        LandListDataControl.GetIns().saveLandListJson(json);
         StartCoroutine(loadScene());

    }
    /// <summary>
    /// While allowSceneActivation is false, Unity's progress stops at 0.9 and isDone stays false.
    /// The loop therefore first shows the real progress, then at 0.9 jumps the bar to full and
    /// releases activation. Example: progress 0.45 gives a fill of 0.45. Progress 0.9 gives a fill
    /// of 1 and allows activation, after which isDone turns true and the loop ends.
    /// </summary>
    IEnumerator loadScene()
    {
         async = SceneManager.LoadSceneAsync("FramGame");
        //阻止当加载完成自动切换
        async.allowSceneActivation = false;
        while (!async.isDone)
        {
            if (async.progress < 0.9f)
            {
                progressValue = async.progress;
            }
            else
            {
                progressValue = 1f;
            }
            
            loading_index.fillAmount = progressValue;
            // progressValue is only ever below 0.9 or exactly 1 here, so this fires on the first
            // frame that took the else branch.
            if (progressValue >= 0.9)
            {
                async.allowSceneActivation = true;
            }
            // Yields one frame per pass so the bar redraws between checks.
            yield return null;
        }
    }

}
