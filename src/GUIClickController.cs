/*
 * Routes a left pointer click to one callback and a right click to another, ignoring other
 * buttons. Init must set both before the first click, since each is invoked directly.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
public class GUIClickController : MonoBehaviour, IPointerClickHandler
{
    private Action onLeft;
    private Action onRight;
    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            onLeft();
        }
        else if (eventData.button == PointerEventData.InputButton.Right)
        {
            onRight();
        }
    }

    public void Init(Action onLeft, Action onRight)
    {
        this.onLeft = onLeft;
        this.onRight = onRight;
    }
}
