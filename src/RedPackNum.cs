/*
 * Shows CoinNumControl's remaining reward count with a 次 suffix, set on enable and redrawn every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class RedPackNum : MonoBehaviour
{
    public Text textNumTv;


    private void OnEnable()
    {
        textNumTv.text = CoinNumControl.GetIns().getRemainRewardNum+"次";
    }

    private void Update()
    {
        textNumTv.text = CoinNumControl.GetIns().getRemainRewardNum + "次";
     
    }
}
