/*
 * Declares a MonoBehaviour with a private CanvasGroup field and an empty Start method.
 */
using UnityEngine;

public class UiPanelControl : MonoBehaviour
{
    private CanvasGroup canvasGroup;
    void Start()
    {

    }
}
