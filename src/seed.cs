/*
 * Shows a seed sprite chosen by numeric id, in the same way RipeFruit does for fruits. Awake
 * builds ColorDic from the Sprites array set in the inspector. setSeedType maps ids 1–9 in order
 * to the nine SeedType values, records the type in Spriteflower and swaps the SpriteRenderer's
 * sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class seed : MonoBehaviour
{
    public enum SeedType
    {
      BAI_CAI,   //白菜
      FAN_QIE,   //番茄
      NAN_GUA,   //南瓜
      LUO_BO,    //萝卜
      YU_MI,    //玉米
      QIE_ZI,    //茄子
      XI_GUA,     //西瓜
      PU_TAO,    // 葡萄
      CAO_MEI,  //草莓
    }
    [System.Serializable]
    public struct SeedSprite
    {
        public SeedType seedType;
        public Sprite seedsprite;
    }
    public SeedSprite[] Sprites;//通过键值对的形式 匹配sprites
    public SeedType Spriteflower;//花的颜色
    public SpriteRenderer spriteCompent;
    public Dictionary<SeedType, Sprite> ColorDic;
    /// <summary>
    /// Must run before setSeedType, which reads ColorDic; for a repeated seedType, the first entry
    /// in Sprites wins.
    /// </summary>
    private void Awake()
    {
        ColorDic = new Dictionary<SeedType, Sprite>();
        for (int i = 0; i < Sprites.Length; i++)
        {
            if (!ColorDic.ContainsKey(Sprites[i].seedType))
            {
                ColorDic.Add(Sprites[i].seedType, Sprites[i].seedsprite);
            }
        }
    }

    /// <summary>
    /// Ids outside 1–9 fall back to BAI_CAI; for example, 7 gives XI_GUA.
    /// </summary>
    public void setSeedType(int id)
    {

        SeedType seedType;
        switch (id)
        {
            case 1:
                seedType = SeedType.BAI_CAI;
                break;
            case 2:
                seedType = SeedType.FAN_QIE;
                break;
            case 3:
                seedType = SeedType.NAN_GUA;
                break;
            case 4:
                seedType = SeedType.LUO_BO;
                break;
            case 5:
                seedType = SeedType.YU_MI;
                break;
            case 6:
                seedType = SeedType.QIE_ZI;
                break;
            case 7:
                seedType = SeedType.XI_GUA;
                break;
            case 8:
                seedType = SeedType.PU_TAO;
                break;
            case 9:
                seedType = SeedType.CAO_MEI;
                break;
            default:
                seedType = SeedType.BAI_CAI;
                break;
        }
        Spriteflower = seedType;
        // A type with no sprite in Sprites leaves the current sprite, though Spriteflower is still
        // updated.
        if (ColorDic.ContainsKey(seedType))
        {
            spriteCompent.sprite = ColorDic[seedType];
        }
       
    }
}
