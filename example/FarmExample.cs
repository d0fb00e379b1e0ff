// The start: does what Unity's scenes and the Android app would. It builds the scene "LoadIng" and
// registers "FramGame", runs frames until the farm is up, then turns typed lines into taps and
// host messages and prints the screen after each.
//   wait N                  runs N seconds of frames
//   toast TEXT              shows a toast; "toast done" is printed when it has gone
//   OBJECT METHOD [ARG]     sends METHOD (ARG as int when it is a number) to the active OBJECT
// Usage: dotnet run --project example -- [HOSTFILE]   (the host's replies, e.g. stubs/host.json)
using System;
using System.IO;
using System.Linq;
using Stubs;
using UnityEngine;
using UnityEngine.UI;

public static class FarmExample
{
    public static void Main(string[] args)
    {
        // The first argument, if any, is the host file. Without one there is no host, so every
        // AndroidJavaObject.Call throws, and UnityToAndroid catches and logs it.
        Start(args.Length > 0 ? args[0] : null);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() != "")
            {
                Command(line.Trim());
            }
        }
    }

    /// <summary>Loads the game as the app starts it, with the host's replies from hostFile or none.</summary>
    public static void Start(string hostFile)
    {
        // Reset comes first so that a second Start begins at frame 0 with no old objects, builders
        // or host.
        Engine.Reset();
        Engine.SetHost(hostFile == null ? null : File.ReadAllText(hostFile));
        // Both names must be registered before loading, because Engine.Load looks the builder up
        // by name and throws KeyNotFoundException for an unknown one.
        Engine.Register("LoadIng", BuildLoading);
        Engine.Register("FramGame", BuildFarm);
        Engine.Load("LoadIng");
        string shown = null;
        // This allows at most 100 frames, 10 seconds at Step 0.1, for the scene to become
        // FramGame. It stops early once it has, and Start goes on even if it never does.
        for (int i = 0; i < 100 && Engine.SceneName != "FramGame"; i++)
        {
            Engine.Frame();
            string screen = Screen();
            // Only a changed screen is printed, so each step of the loading bar shows once.
            if (screen != shown)
            {
                Show(screen);
                shown = screen;
            }
        }
        // Half a second is Math.Round(0.5 / 0.1) = 5 frames, time for the farm's Start, Update and
        // first coroutine steps.
        Engine.Run(0.5f);
        Show(Screen());
    }

    /// <summary>One typed line; a tap or message is followed by two frames so that Update and one-frame waits have run.</summary>
    public static void Command(string line)
    {
        // Splitting into at most three parts lets ARG keep its spaces: "Order1 Foo a b" gives
        // Order1, Foo and "a b".
        string[] words = line.Split(' ', 3);
        // Only an active object is found. A one-word line leaves target null, so it reaches the
        // error branch unless it is a toast.
        GameObject target = words.Length < 2 ? null : GameObject.Find(words[0]);
        // Seconds are rounded to frames: "wait 1" runs 10 frames and "wait 0.04" runs none. "wait
        // x" falls through and is looked up as an object named wait.
        if (words[0] == "wait" && words.Length > 1 && float.TryParse(words[1], out float seconds))
        {
            Engine.Run(seconds);
        }
        else if (words[0] == "toast" && GameObject.Find("Toast") != null)
        {
            // The text is what follows the first five characters, trimmed, so a bare "toast" shows
            // an empty toast. "toast done" is printed by the callback, possibly on a later frame.
            GameObject.Find("Toast").GetComponent<ToastHandler>().InitToast(line.Substring(5).Trim(), () => Console.WriteLine("toast done"));
            Engine.Run(0.2f);
        }
        else if (target == null)
        {
            Console.WriteLine("no active object or method: " + line);
        }
        else
        {
            // ARG goes as an int when it parses, as a string otherwise, and as null when absent:
            // "dialog showOrderReceiveDialog 5" sends the int 5.
            object arg = words.Length < 3 ? null : int.TryParse(words[2], out int n) ? n : words[2];
            // The method is called on each MonoBehaviour of this object only, not on its children,
            // and a log line is written when none has it.
            target.SendMessage(words[1], arg);
            Engine.Run(0.2f);
        }
        Show(Screen());
    }

    private static void Show(string screen)
    {
        // The time is frames times Step, so frame 12 prints "1.2 s".
        Console.WriteLine("--- " + Engine.SceneName + " at " + (Engine.Frames * Engine.Step).ToString("0.0") + " s\n" + screen);
    }

    /// <summary>A line for each active object that shows something.</summary>
    public static string Screen()
    {
        // Objects are listed parents first, in the order their roots were made, and only active
        // ones appear. Objects with nothing to show give null and are dropped at the join.
        var lines = Engine.Objects().Where(o => o.activeInHierarchy).Select(o =>
        {
            var parts = new System.Collections.Generic.List<string>();
            Text text = o.GetComponent<Text>();
            Image image = o.GetComponent<Image>();
            SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
            CanvasGroup group = o.GetComponent<CanvasGroup>();
            AudioSource audio = o.GetComponent<AudioSource>();
            RawImage raw = o.GetComponent<RawImage>();
            if (text != null && text.text != "")
            {
                parts.Add("\"" + text.text + "\"" + Alpha(text.color));
            }
            if (image != null)
            {
                // The fill is printed with at most two decimals, so 0.333 prints as 0.33.
                parts.Add("fill " + image.fillAmount.ToString("0.##") + Alpha(image.color));
            }
            if (sprite != null && sprite.sprite != null)
            {
                parts.Add("sprite " + sprite.sprite.name + Alpha(sprite.color));
            }
            if (group != null)
            {
                parts.Add("alpha " + group.alpha);
            }
            if (audio != null)
            {
                parts.Add(audio.isPlaying ? "playing" : "paused");
            }
            if (raw != null && raw.texture != null)
            {
                parts.Add("texture " + raw.texture.width + "x" + raw.texture.height);
            }
            return parts.Count == 0 ? null : o.name + ": " + string.Join(", ", parts);
        });
        return string.Join("\n", lines.Where(l => l != null));
    }

    private static string Alpha(Color c)
    {
        // An opaque colour adds nothing, while a = 0.5 adds " alpha 0.5".
        return c.a >= 1 ? "" : " alpha " + c.a.ToString("0.##");
    }

    private static void BuildLoading()
    {
        // The bar is set before Load wakes the root, so LoadIngGame's Awake and Start can already
        // use it.
        LoadIngGame loading = Make<LoadIngGame>("LoadIng", null);
        loading.loading_index = Make<Image>("LoadingBar", loading.transform);
        loading.loading_index.fillAmount = 0;
    }

    private static Sprite Crop(int type)
    {
        // Type k gets the sprite named crop(k+1), so type 0 shows as crop1.
        return new Sprite { name = "crop" + (type + 1) };
    }

    private static void BuildFarm()
    {
        // All fields are wired while Engine.Building is set, so no Awake or OnEnable runs until
        // Load enables the roots. Roots appear on screen in the order they are made here.
        Make<UnityToAndroid>("GameManager", null);

        DialogControl dialog = Make<DialogControl>("dialog", null);
        dialog.cloudNumTv = Make<Text>("CloudNum", dialog.transform);
        dialog.orderSuccessDialog = Make<Image>("OrderSuccess", dialog.transform).gameObject;
        // These dialogs stay unwoken when Load enables dialog, since Enable skips inactive
        // children. They wake when SetActive(true) shows them.
        dialog.orderSuccessDialog.SetActive(false);
        dialog.orderReceiveDialog = Make<Image>("OrderReceive", dialog.transform).gameObject;
        dialog.orderReceiveTv = Make<Text>("OrderReceiveText", dialog.orderReceiveDialog.transform);
        dialog.orderReceiveDialog.SetActive(false);

        RedPackNum redPackNum = Make<RedPackNum>("RedPackNum", null);
        redPackNum.textNumTv = redPackNum.gameObject.AddComponent<Text>();

        TitleControl title = Make<TitleControl>("TitleView", null);
        title.image = Make<RawImage>("Avatar", title.transform);
        title.coinNumTv = Make<Text>("Coin", title.transform);
        title.moneyNumTv = Make<Text>("Money", title.transform);
        title.subClockNumTv = Make<Text>("SubClock", title.transform);
        title.lotteryTv = Make<Text>("Lottery", title.transform);
        title.timeBg = Make<Image>("CloudTimeBg", title.transform);
        title.timeBg.gameObject.SetActive(false);
        title.cloudSpeedTimeTv = Make<Text>("CloudTime", title.timeBg.transform);
        // RedPackNum is its own root, not a child of TitleView.
        title.redPackNumOBJ = redPackNum.gameObject;
        title.redPackNumOBJOK = Make<Image>("RedPackOK", title.transform).gameObject;
        title.musicOpenImg = Make<Image>("MusicOpen", title.transform);
        title.musicCloseImg = Make<Image>("MusicClose", title.transform);
        title.musicPlayer = Make<AudioSource>("MusicPlayer", title.transform).gameObject;

        OrderControl order = Make<OrderControl>("Order", null);
        order.orderLevelTv = Make<Text>("OrderLevel", order.transform);
        order.getMoneyBtnTv = Make<Text>("OrderAward", order.transform);
        // Four items are made, tagged order_1 to order_4, each with its own sprite table for types
        // 0 to 8 and three progress images.
        order.orderListGame = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            string name = "Order" + (i + 1);
            Order_item item = Make<Order_item>(name, order.transform);
            item.gameObject.tag = "order_" + (i + 1);
            item.Sprites = Enumerable.Range(0, 9).Select(k => new Order_item.SeedSprite { seedType = (Order_item.SeedType)k, seedsprite = Crop(k) }).ToArray();
            item.spriteCompent = item.gameObject.AddComponent<SpriteRenderer>();
            item.orderNumTv = Make<Text>(name + "Num", item.transform);
            item.orderProGray = Make<Image>(name + "Gray", item.transform);
            item.orderProRed = Make<Image>(name + "Red", item.transform);
            item.orderProGreed = Make<Image>(name + "Green", item.transform);
            order.orderListGame[i] = item.gameObject;
        }

        RedPackControl redPack = Make<RedPackControl>("RedPackList", null);
        redPack.redpackNumImg = Make<Image>("RedPackNumImg", redPack.transform).gameObject;
        redPack.redPackNumTv = Make<Text>("RedPackCount", redPack.transform);
        redPack.redPackTimeTv = Make<Text>("RedPackTime", redPack.transform);
        // The panel starts at alpha 0, and its ten items, tagged "0" to "9", are its children.
        CanvasGroup panel = Make<CanvasGroup>("RedPackPanel", redPack.transform);
        panel.alpha = 0;
        redPack.redpackListObj = panel.gameObject;
        for (int i = 0; i < 10; i++)
        {
            Red_pack_item item = Make<Red_pack_item>("RedPack" + i, panel.transform);
            item.gameObject.tag = i + "";
            item.red_pack_timeTv = item.gameObject.AddComponent<Text>();
        }

        seed seed = Make<seed>("Seed", null);
        seed.Sprites = Enumerable.Range(0, 9).Select(k => new seed.SeedSprite { seedType = (seed.SeedType)k, seedsprite = Crop(k) }).ToArray();
        seed.spriteCompent = seed.gameObject.AddComponent<SpriteRenderer>();

        RipeFruit fruit = Make<RipeFruit>("RipeFruit", null);
        fruit.Sprites = Enumerable.Range(0, 9).Select(k => new RipeFruit.RipeFruitSprite { seedType = (RipeFruit.SeedType)k, fruitsprite = Crop(k) }).ToArray();
        fruit.spriteCompent = fruit.gameObject.AddComponent<SpriteRenderer>();

        ToastHandler toast = Make<ToastHandler>("Toast", null);
        toast.image = toast.gameObject.AddComponent<Image>();
        toast.text = Make<Text>("ToastText", toast.transform);
    }

    /// <summary>
    /// The object joins Roots and leaves it again when parented. A MonoBehaviour added outside a
    /// build to an active object wakes at once, before the caller sets its fields.
    /// </summary>
    private static T Make<T>(string name, Transform parent) where T : Component
    {
        GameObject o = new GameObject(name);
        if (parent != null)
        {
            o.transform.SetParent(parent);
        }
        return o.AddComponent<T>();
    }
}
