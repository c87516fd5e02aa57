/*
 * Pooled UI cell that shows one inventory item: Init binds an Item, activates the cell, places it
 * and hands both click callbacks to the GUIClickController. RemoveItem clears and hides it so it
 * can be reused.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ItemSlot : MonoBehaviour {

    [SerializeField] private Image image;
    [SerializeField] private TextMeshProUGUI text;
    [SerializeField] private RectTransform rectTransform;
    [SerializeField] private GUIClickController gUIClickController;
    public Item currentItem;

    public void Init(Item item, Vector2 anchoredPosition, Action onLeft, Action onRight) {
        currentItem = item;
        gameObject.SetActive(true);
        image.sprite = currentItem.GetSprite();
        rectTransform.anchoredPosition = anchoredPosition;
        gUIClickController.Init(onLeft, onRight);
        // Counts appear only above 1: amount 3 shows "3", while amount 1 clears the text so a
        // leftover number from an earlier item does not remain.
        if (item.amount > 1) {
            text.SetText(item.amount.ToString());
        } else {
            text.SetText("");
        }
        
    }

    public void RemoveItem() {
        currentItem = null;
        gameObject.SetActive(false);
    }
}
