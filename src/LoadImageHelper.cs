using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 加载网络图片
/// Fetches a picture and shows it in a RawImage; a failure throws to the caller.
/// </summary>
public class LoadImageHelper : MonoBehaviour
{
    public void LoadImage(RawImage image, string url)
    {
        byte[] bytes = new System.Net.WebClient().DownloadData(url);
        Texture2D texture = new Texture2D(2, 2);
        texture.LoadImage(bytes);
        image.texture = texture;
        Debug.Log("LoadImage " + url + " " + texture.width + "x" + texture.height);
    }
}
