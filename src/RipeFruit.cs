/*
 * Shows a ripe-fruit sprite chosen by numeric id. Awake builds ColorDic from the Sprites array set
 * in the inspector. setFruitType maps ids 1–9 in order to the nine SeedType values, records the
 * type in Spriteflower and swaps the SpriteRenderer's sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RipeFruit : MonoBehaviour
{
    public enum SeedType
    {
        LAND_BAI_CAI,   //白菜
        LAND_FAN_QIE,   //番茄
        LAND_NAN_GUA,   //南瓜
        LAND_LUO_BO,    //萝卜
        LAND_YU_MI,    //玉米
        LAND_QIE_ZI,    //茄子
        LAND_XI_GUA,     //西瓜
        LAND_PU_TAO,    // 葡萄
        LAND_CAO_MEI,  //草莓
    }
    [System.Serializable]
    public struct RipeFruitSprite
    {
        public SeedType seedType;
        public Sprite fruitsprite;
    }
    public RipeFruitSprite[] Sprites;//通过键值对的形式 匹配sprites
    public SeedType Spriteflower;//花的颜色
    public SpriteRenderer spriteCompent;
    public Dictionary<SeedType, Sprite> ColorDic;
    /// <summary>
    /// Must run before setFruitType, which reads ColorDic.
    /// </summary>
    private void Awake()
    {
        ColorDic = new Dictionary<SeedType, Sprite>();
        for (int i = 0; i < Sprites.Length; i++)
        {
            // For a repeated seedType, the first entry in Sprites wins.
            if (!ColorDic.ContainsKey(Sprites[i].seedType))
            {
                ColorDic.Add(Sprites[i].seedType, Sprites[i].fruitsprite);
            }
        }
    }

    /// <summary>
    /// Ids outside 1–9 fall back to LAND_BAI_CAI; for example, 3 gives LAND_NAN_GUA.
    /// </summary>
    public void setFruitType(int id)
    {

        SeedType fruitType;
        switch (id)
        {
            case 1:
                fruitType = SeedType.LAND_BAI_CAI;
                break;
            case 2:
                fruitType = SeedType.LAND_FAN_QIE;
                break;
            case 3:
                fruitType = SeedType.LAND_NAN_GUA;
                break;
            case 4:
                fruitType = SeedType.LAND_LUO_BO;
                break;
            case 5:
                fruitType = SeedType.LAND_YU_MI;
                break;
            case 6:
                fruitType = SeedType.LAND_QIE_ZI;
                break;
            case 7:
                fruitType = SeedType.LAND_XI_GUA;
                break;
            case 8:
                fruitType = SeedType.LAND_PU_TAO;
                break;
            case 9:
                fruitType = SeedType.LAND_CAO_MEI;
                break;
            default:
                fruitType = SeedType.LAND_BAI_CAI;
                break;
        }
        Spriteflower = fruitType;
        // A type with no sprite in Sprites leaves the current sprite, though Spriteflower is still
        // updated.
        if (ColorDic.ContainsKey(fruitType))
        {
            spriteCompent.sprite = ColorDic[fruitType];
        }
       
    }
}
