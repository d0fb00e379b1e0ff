/*
 * One order slot, showing a crop sprite, a count text and progress bars for a single order. Awake
 * builds ColorDic from the Sprites array set in the inspector and blanks the slot. OrderControl
 * then calls setOrderItemShow and updateOrderItem. An entry is applied only when its name equals
 * this GameObject's tag, which is how each of the four slots picks its own entry out of the shared
 * list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Order_item : MonoBehaviour
{

    public SeedSprite[] Sprites;

    public enum SeedType
    {
        BAI_CAI = 0,
        FAN_QIE = 1,
        NAN_GUA = 2,
        LUO_BO = 3,
        YU_MI = 4,
        QIE_ZI = 5,
        XI_GUA = 6,
        PU_TAO = 7,
        CAO_MEI = 8,

    }

    [System.Serializable]
    public struct SeedSprite
    {
        public SeedType seedType;
        public Sprite seedsprite;
    }
    public Dictionary<SeedType, Sprite> ColorDic;
    public SeedType Spriteflower;

    public SpriteRenderer spriteCompent;//订单颜色
    public Text orderNumTv;//列表的显示订单数文字
    public Text orderprice;//订单金额文字[弃用]
    public Text orderunit; //订单单位[弃用]
    public Image orderProGreed;
    public Image orderProRed;
    public Image orderProGray;

    public Text orderNameDialogTv;
    public Text orderNumDialogTv;
    public Image orderProDialogGreed;
    private void Awake()
    {
        ColorDic = new Dictionary<SeedType, Sprite>();
        for (int i = 0; i < Sprites.Length; i++)
        {
            // The first sprite listed for a crop type wins. Later duplicates are skipped, so Add
            // never throws.
            if (!ColorDic.ContainsKey(Sprites[i].seedType))
            {
                ColorDic.Add(Sprites[i].seedType, Sprites[i].seedsprite);

            }
        }
        setOrderItemDissmiss();
    }

    private void OnEnable()
    {
    
    }
    /// <summary>
    /// 刷新订单列表
    /// </summary>
    /// <param name="order"></param>
    public void updateOrderItem(LandEntity order)
    {
        // OrderControl names entries order_1 to order_4, so a slot whose tag differs ignores the
        // entry.
        if (order.name == tag)
        {
            Debug.Log("OnEnable" + tag);
            setSeedType(order.id);
            setOrderNum(order.ownNum, order.targetNum);
        }
    }
    /// <summary>
    /// 隐藏订单
    /// </summary>
    public void setOrderItemDissmiss()
    {
        // Alpha 0 hides the sprite without disabling the object, so later calls still reach this
        // component.
        spriteCompent.color = new Color(1, 1, 1, 0);
        orderNumTv.text = "";
        orderProGray.fillAmount = 0;
        orderProGreed.fillAmount = 0;
        orderProRed.fillAmount = 0;
    }
    /// <summary>
    /// 显示订单
    /// </summary>
    public void setOrderItemShow()
    {
        spriteCompent.color = new Color(1, 1, 1, 255);
    }
    /// <summary>
    /// 设置订单作物类型
    /// </summary>
    /// <param name="id"></param>
    public void setSeedType(int id)
    {
        SeedType type;
        // Order ids 1 to 9 map to the nine crop types in order; any other id falls back to
        // BAI_CAI.
        switch (id)
        {
            case 1:
                type = SeedType.BAI_CAI;
                break;
            case 2:
                type = SeedType.FAN_QIE;
                break;
            case 3:
                type = SeedType.NAN_GUA;
                break;
            case 4:
                type = SeedType.LUO_BO;
                break;
            case 5:
                type = SeedType.YU_MI;
                break;
            case 6:
                type = SeedType.QIE_ZI;
                break;
            case 7:
                type = SeedType.XI_GUA;
                break;
            case 8:
                type = SeedType.PU_TAO;
                break;
            case 9:
                type = SeedType.CAO_MEI;
                break;
            default:
                type = SeedType.BAI_CAI;
                break;
        }
        Spriteflower = type;
        // A type with no sprite assigned keeps the previous sprite.
        if (ColorDic.ContainsKey(type))
        {

            spriteCompent.sprite = ColorDic[type];
        }

    }
    /// <summary>
    /// 设置订单进度
    /// </summary>
    /// <param name="ownNum"></param>
    /// <param name="targetNum"></param>
    public void setOrderNum(int ownNum, int targetNum)
    {

        // A met order shows the green bar full; otherwise the red bar shows the ratio, so 1 of 3
        // gives a fill of about 0.33. A targetNum of 0 with a non-negative ownNum takes this
        // branch, so the division in the other branch is not reached in that case.
        if (ownNum >= targetNum)
        {
            orderNumTv.text = "<color=#46CD81>" + ownNum + "</color>"+"<color=#B9622A>/" +targetNum+ "</color>";
            orderProGreed.gameObject.SetActive(true);
            orderProRed.gameObject.SetActive(false);
            orderProGray.fillAmount = 1;
            orderProGreed.fillAmount = 1;
            orderProRed.fillAmount = 0;
        }
        else
        {
            orderNumTv.text = "<color=#AF774F>" + ownNum + "</color>"+"<color=#AF774F>/" + targetNum + "</color>";
            orderProGreed.gameObject.SetActive(false);
            orderProRed.gameObject.SetActive(true);
            orderProGray.fillAmount = 1;
            orderProGreed.fillAmount = 0;
            orderProRed.fillAmount = (float)ownNum / targetNum;
        }
    }

    /// <summary>
    /// 订单列表弹窗内容
    /// </summary>
    /// <param name="ownNum"></param>
    /// <param name="targetNum"></param>
    /// <param name="name"></param>
    public void setOrderDialogListNum(int ownNum, int targetNum, string name)
    {
        orderNameDialogTv.text = name;
        orderNumDialogTv.text = ownNum + "/" + targetNum;
        // Float division, so ownNum 2 of targetNum 4 fills half the bar.
        orderProDialogGreed.fillAmount = (float)ownNum / targetNum;
    }
}
