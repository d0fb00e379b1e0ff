/*
 * Shows a toast text, then after one second fades the image and text to transparent over one
 * second with DOTween. When the image fade ends, it invokes the callback and destroys the toast
 * object.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ToastHandler : MonoBehaviour
{
    public Image image;
    public Text text;
    public int moveY;


    public void InitToast(string str, Action callback)
    {
        text.text = str;
        FadeOut(callback);
    }


    public void FadeOut(Action callback)
    {
        Tweener img = image.DOFade(0f, 1f).OnComplete(() =>
        {
            // The callback is invoked directly, so it must not be null.
            callback();
            Destroy(gameObject);
        });
        Tweener txt = text.DOFade(0f, 1f);
        img.SetDelay(1f);
        txt.SetDelay(1f);
    }
    public void Move(float speed, int targetPos)
    {
    }
}
