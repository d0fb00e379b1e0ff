// Each test starts the game as the example does, types its lines and reads the screen and the
// host's calls.
using System;
using System.IO;
using System.Linq;
using Stubs;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Parallel runs are turned off for the whole assembly because the tests share process-wide state:
/// Console output, PlayerPrefs, Engine's scene and objects, and the CoinNumControl singleton.
/// </summary>
public class FarmTests
{
    /// <summary>
    /// The sample host replies are read once from host.json beside the test binaries. Several tests
    /// build variants from it with string Replace, and a replacement only takes effect if that
    /// exact substring is in the file.
    /// </summary>
    private static readonly string SampleHost = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "host.json"));
    /// <summary>
    /// This is a single JSON property, not a whole object. It is spliced into hand-built host
    /// objects so that each of them also answers the loading screen's getListLandNew call, here
    /// with an empty land list.
    /// </summary>
    private const string LoadReply = "\"getListLandNew\": {\"object\": \"LoadIng\", \"reply\": \"loadLandListSuccess\", \"json\": {\"landList\": []}}";
    /// <summary>
    /// Holds the console text captured by the latest Play. A new writer is made at each Play, so
    /// Calls and the output checks only see what happened since the most recent start.
    /// </summary>
    private StringWriter output;

    /// <summary>Starts the game with these host replies (null: no host), types the lines, returns the screen.</summary>
    private string Play(string hostJson, params string[] lines)
    {
        output = new StringWriter();
        // Console is redirected before the game starts, so the host calls ("activity: ...") and
        // log lines written during loading are captured too.
        Console.SetOut(output);
        string file = null;
        // A null hostJson passes a null path to Start, which the tests treat as having no host:
        // built-in land list, orders and red packets are used instead.
        if (hostJson != null)
        {
            // The replies go into a fresh temp file because Start takes a file path, not JSON
            // text.
            file = Path.GetTempFileName();
            File.WriteAllText(file, hostJson);
        }
        FarmExample.Start(file);
        foreach (string line in lines)
        {
            // A command is either an object name followed by a method and its arguments (e.g.
            // "Order editHomeList 0"), "wait" plus seconds to advance time, or "toast" plus text.
            FarmExample.Command(line);
        }
        // The screen is read after every line has run, so it shows the state after the last
        // command.
        return FarmExample.Screen();
    }

    private int Calls(string call)
    {
        // This is a prefix match on "activity: " plus the call. For example, Calls("getOrderData")
        // also counts lines reading "getOrderData ICallBackListener".
        return output.ToString().Split('\n').Count(l => l.StartsWith("activity: " + call));
    }

    [Fact]
    public void Loading_FillsBarSavesHostLandListAndOpensFarm()
    {
        Play(SampleHost);
        // The host's list must be the one saved, so the built-in list's 草莓 must be absent from
        // LAND_LIST_KEY.
        Assert.Equal(1, Calls("getListLandNew 1"));
        Assert.Contains("LoadingBar: fill 0.6", output.ToString());
        Assert.Equal("FramGame", Engine.SceneName);
        Assert.Contains("\"landList\"", PlayerPrefs.GetString("LAND_LIST_KEY"));
        Assert.DoesNotContain("草莓", PlayerPrefs.GetString("LAND_LIST_KEY"));
    }

    [Fact]
    public void Loading_WithoutHost_SavesBuiltInList()
    {
        Play(null);
        Assert.Equal("FramGame", Engine.SceneName);
        Assert.Contains("草莓", PlayerPrefs.GetString("LAND_LIST_KEY"));
    }

    [Fact]
    public void Header_ShowsHomeInfoAvatarAndCountsDown()
    {
        string png = Path.GetTempFileName();
        File.WriteAllBytes(png, new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 4, 0, 0, 0, 3 });
        // The sample's avatar URL is swapped for a file URI of the temp file, so the image is
        // loaded from disk.
        string screen = Play(SampleHost.Replace("http://localhost:8765/avatar.png", new Uri(png).AbsoluteUri), "TitleView getHomeInfo");
        Assert.Contains("Coin: \"1200\"", screen);
        Assert.Contains("Money: \"12.34元\"", screen);
        Assert.Contains("SubClock: \"差2次\"", screen);
        Assert.Contains("Lottery: \"5\"", screen);
        Assert.Contains("CloudNum: \"3\"", screen);
        Assert.Contains("CloudTime: \"00:01:05\"", screen);
        Assert.Contains("Avatar: texture 4x3", screen);
        Assert.Equal(1200, CoinNumControl.GetIns().getMyCoin);
        // Waiting 2 seconds takes the cloud timer from 65 s (00:01:05) to 63 s (00:01:03).
        FarmExample.Command("wait 2");
        Assert.Contains("CloudTime: \"00:01:03\"", FarmExample.Screen());
    }

    [Fact]
    public void Header_CheckedInWholeYuanAndCloudTimerEnds()
    {
        // With cents 100 the money shows as "1元", with no decimals. subClockNum 0 shows "已打卡"
        // instead of a count. A null imgUrl leaves the avatar off the screen.
        string home = "{" + LoadReply + ", \"getHomeInfo\": {\"reply\": \"onHomeResult\", \"json\": {\"cents\": 100, \"subClockNum\": 0, \"cloudSecond\": 1, \"imgUrl\": null}}}";
        string screen = Play(home, "TitleView getHomeInfo");
        Assert.Contains("Money: \"1元\"", screen);
        Assert.Contains("SubClock: \"已打卡\"", screen);
        Assert.Contains("CloudTime: \"00:00:01\"", screen);
        Assert.DoesNotContain("Avatar", screen);
        // The one-second cloud timer runs out within 2.5 s, and its label disappears.
        FarmExample.Command("wait 2.5");
        Assert.DoesNotContain("CloudTime", FarmExample.Screen());
    }

    [Fact]
    public void Header_OnErrorShowsZeros()
    {
        // An onError reply carries a plain string rather than an object, and the header falls back
        // to zeros.
        string screen = Play("{" + LoadReply + ", \"getHomeInfo\": {\"reply\": \"onError\", \"json\": \"network down\"}}", "TitleView getHomeInfo");
        Assert.Contains("Money: \"0元\"", screen);
        Assert.Contains("Coin: \"0\"", screen);
        Assert.Contains("SubClock: \"0\"", screen);
    }

    [Fact]
    public void Music_SwitchIsSentSavedAndRestoredAtStart()
    {
        // Argument 1 turns the music off and argument 0 turns it on. The choice is saved, so the
        // following Play(null) with no host starts paused. Each Play makes a fresh output, so each
        // count is 1.
        string screen = Play(SampleHost, "TitleView onClickMusic 1");
        Assert.Contains("MusicPlayer: paused", screen);
        Assert.Contains("MusicClose", screen);
        Assert.DoesNotContain("MusicOpen", screen);
        Assert.Equal(1, Calls("GameEvent sound_off"));
        screen = Play(null);
        Assert.Contains("MusicPlayer: paused", screen);
        Assert.Contains("MusicClose", screen);
        screen = Play(SampleHost, "TitleView onClickMusic 0");
        Assert.Contains("MusicPlayer: playing", screen);
        Assert.Contains("MusicOpen", screen);
        Assert.Equal(1, Calls("GameEvent sound_on"));
    }

    [Fact]
    public void RedPackCount_ShowsTimesLeftOrTheOkSign()
    {
        // With the singleton's remaining-reward count set to 0 before start, the OK sign shows.
        // The sample's home info then sets the count, showing "2次".
        CoinNumControl.GetIns().getRemainRewardNum = 0;
        string screen = Play(SampleHost);
        Assert.Contains("RedPackOK", screen);
        Assert.DoesNotContain("RedPackNum:", screen);
        FarmExample.Command("TitleView getHomeInfo");
        Assert.Contains("RedPackNum: \"2次\"", FarmExample.Screen());
        Assert.DoesNotContain("RedPackOK", FarmExample.Screen());
    }

    [Fact]
    public void Orders_ShowHostOrders()
    {
        string screen = Play(SampleHost);
        Assert.Equal(1, Calls("getOrderData ICallBackListener"));
        Assert.Contains("OrderLevel: \"完成3级订单\"", screen);
        Assert.Contains("OrderAward: \"获得0.5元\"", screen);
        // Order 1 holds 2 of 3, so both numbers are brown and its fill is 2/3, shown rounded as
        // 0.67. Order 2 holds 1 of 1, so its own count is green, its target orange and its fill
        // full.
        Assert.Contains("Order1Num: \"<color=#AF774F>2</color><color=#AF774F>/3</color>\"", screen);
        Assert.Contains("Order1Red: fill 0.67", screen);
        Assert.Contains("Order2: sprite crop3", screen);
        Assert.Contains("Order2Num: \"<color=#46CD81>1</color><color=#B9622A>/1</color>\"", screen);
        Assert.Contains("Order2Green: fill 1", screen);
        Assert.Contains("Order4: sprite crop9", screen);
    }

    [Fact]
    public void Orders_WithoutHostShowBuiltInAndFewerLeaveTheRestHidden()
    {
        string screen = Play(null);
        Assert.Contains("OrderLevel: \"完成0级订单\"", screen);
        Assert.Contains("Order3Num: \"<color=#AF774F>0</color><color=#AF774F>/1</color>\"", screen);
        // A one-order host list puts that order in slot 1 with the crop2 sprite. Slot 2 stays gray
        // with fill 0 and has no number text.
        screen = Play("{" + LoadReply + ", \"getOrderData\": {\"reply\": \"onGetOrderListResult\", \"json\": {\"farmOrderDataList\": [{\"id\": 2, \"ownNum\": 0, \"targetNum\": 1}]}}}");
        Assert.Contains("Order1: sprite crop2", screen);
        Assert.Contains("Order2Gray: fill 0", screen);
        Assert.DoesNotContain("Order2Num", screen);
    }

    [Fact]
    public void OrderTap_SendsEventWhenDoneElseShowsList()
    {
        Play(SampleHost, "Order onClickOrderDialog");
        Assert.Equal(1, Calls("GameEvent show_complete_order_level_3 完成3级订单"));
        Assert.Equal(0, Calls("onClickShowOrderList"));
        // The sample's order level has status 1, so a tap sends the completion event. Changing it
        // to 0 makes the tap open the order list instead.
        Play(SampleHost.Replace("\"status\": 1, \"orderLevel\"", "\"status\": 0, \"orderLevel\""), "Order onClickOrderDialog");
        Assert.Equal(1, Calls("onClickShowOrderList"));
    }

    [Fact]
    public void Harvest_FillsOrderAndCollectsOnlyWhenAllFull()
    {
        // One harvest with argument 0 takes order 1 from 2/3 to 3/3 and turns it green. Two
        // harvests with argument 4 take order 3 to 2/2. Collection is sent only after the second,
        // once every order is full.
        string screen = Play(SampleHost, "Order editHomeList 0");
        Assert.Contains("Order1Num: \"<color=#46CD81>3</color><color=#B9622A>/3</color>\"", screen);
        FarmExample.Command("Order editHomeList 4");
        Assert.Equal(0, Calls("OrderCollection"));
        FarmExample.Command("Order editHomeList 4");
        Assert.Contains("Order3Num: \"<color=#46CD81>2</color><color=#B9622A>/2</color>\"", FarmExample.Screen());
        Assert.Equal(1, Calls("OrderCollection"));
    }

    [Fact]
    public void OrderReward_ClosesSuccessShowsAwardAndReloads()
    {
        Play(SampleHost);
        // The success panel is shown by hand so the test can check that receiving the reward hides
        // it.
        Engine.Objects().First(o => o.name == "OrderSuccess").SetActive(true);
        FarmExample.Command("Order getReceiveOrder");
        string screen = FarmExample.Screen();
        Assert.DoesNotContain("OrderSuccess", screen);
        Assert.Contains("OrderReceiveText: \"获得5元\"", screen);
        Assert.Contains("Coin: \"1200\"", screen);
        // getOrderData is counted twice, once at start and once for the reload after receiving.
        // getHomeInfo is called once, for the reload.
        Assert.Equal(2, Calls("getOrderData"));
        Assert.Equal(1, Calls("getHomeInfo"));
        Assert.Equal(1, Calls("GameEvent click_receive_reward_order_level_3"));
    }

    [Fact]
    public void RedPacks_CountReadyOrCountDownToSoonestThenAskAgain()
    {
        string ready = Play(SampleHost);
        Assert.Contains("RedPackCount: \"3\"", ready);
        Assert.Contains("RedPackNumImg", ready);
        Assert.Contains("RedPackCount: \"8\"", Play(null));
        // Neither packet is ready yet, so the count is 0 and the timer shows the soonest one, 3 s.
        // It reads 00:00:00 after 3 s, and the list is asked for again only after one more second.
        string counting = "{" + LoadReply + ", \"onGetRedPackList\": {\"reply\": \"onRedPackListResult\", \"json\": {\"redPackList\": [{\"id\": 1, \"countDownSecond\": 9}, {\"id\": 2, \"countDownSecond\": 3}]}}}";
        string screen = Play(counting);
        Assert.Contains("RedPackCount: \"0\"", screen);
        Assert.Contains("RedPackTime: \"00:00:03\"", screen);
        Assert.DoesNotContain("RedPackNumImg", screen);
        FarmExample.Command("wait 3");
        Assert.Contains("RedPackTime: \"00:00:00\"", FarmExample.Screen());
        Assert.Equal(1, Calls("onGetRedPackList"));
        FarmExample.Command("wait 1");
        Assert.Equal(2, Calls("onGetRedPackList"));
    }

    [Fact]
    public void RedPackList_OpensWithItemsAndCloses()
    {
        string screen = Play(SampleHost, "RedPackList onClickRedPack");
        Assert.Contains("RedPackPanel: alpha 1", screen);
        Assert.Contains("RedPack0: \"拆开\"", screen);
        Assert.Contains("RedPack3: \"00:00:05\"", screen);
        Assert.Equal(1, Calls("GameEvent show_redpack_list"));
        // Tapping the red packet button again closes the open panel and sends the dismiss event.
        FarmExample.Command("RedPackList onClickRedPack");
        Assert.Contains("RedPackPanel: alpha 0", FarmExample.Screen());
        Assert.Equal(1, Calls("GameEvent click_redpack_dissmiss"));
    }

    [Fact]
    public void RedPackReceive_SendsReadyPacketOnly()
    {
        // RedPack3 is still counting down, so tapping it sends nothing. RedPack2 is ready, so
        // tapping it sends id 3 with 0.03 and closes the panel.
        Play(SampleHost, "RedPackList onClickRedPack", "RedPack3 onClickRedPackItem");
        Assert.Equal(0, Calls("onRedPackReceive"));
        FarmExample.Command("RedPack2 onClickRedPackItem");
        Assert.Equal(1, Calls("onRedPackReceive 3 0.03"));
        Assert.Contains("RedPackPanel: alpha 0", FarmExample.Screen());
    }

    [Fact]
    public void CropSprites_FollowCropIdAndFallBackToFirst()
    {
        string screen = Play(null, "Seed setSeedType 3", "RipeFruit setFruitType 9");
        Assert.Contains("Seed: sprite crop3", screen);
        Assert.Contains("RipeFruit: sprite crop9", screen);
        // Crop id 12 has no sprite of its own, so the first sprite, crop1, is used.
        FarmExample.Command("Seed setSeedType 12");
        Assert.Contains("Seed: sprite crop1", FarmExample.Screen());
    }

    [Fact]
    public void Toast_ShowsFadesAfterASecondThenGoes()
    {
        // The toast stays fully shown for its first second and then fades; at 1.3 s its alpha is
        // 0.5. "toast done" appears only after another second, once it is gone.
        string screen = Play(null, "toast 你好", "wait 1.3");
        Assert.Contains("ToastText: \"你好\" alpha 0.5", screen);
        Assert.DoesNotContain("toast done", output.ToString());
        FarmExample.Command("wait 1");
        Assert.Contains("toast done", output.ToString());
        Assert.DoesNotContain("Toast", FarmExample.Screen());
    }
}
