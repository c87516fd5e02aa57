/*
 * Shows a text tooltip that follows the mouse. Awake registers the single instance and hides it,
 * ShowToolTipStatic fills in the text and activates it, Update keeps it under the cursor while it
 * is active, and HideToolTipStatic turns it off. Positions come from the screen mouse point,
 * converted into the parent RectTransform's local space through uiCamera.
 */
using UnityEngine;
using TMPro; 

public class StatsItem : MonoBehaviour
{
    [SerializeField] private Camera uiCamera ;
    [SerializeField] private TextMeshProUGUI text;
    [SerializeField] private RectTransform backgroundRectTransform;

    private static StatsItem _instance;

    public static StatsItem Instance
    {
        get
        {
            if (_instance == null)
            {
                Debug.LogError("StatsItem is null");
            }
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
        gameObject.SetActive(false);
    }

    private void ShowToolTip(string tooltip)
    {
        gameObject.SetActive(true);

        text.text = tooltip;

        Vector2 anchoredPosition;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent.GetComponent<RectTransform>(), Input.mousePosition, uiCamera, out anchoredPosition);
        transform.localPosition = anchoredPosition;
    }

    private void Update()
    {
        Vector2 anchoredPosition;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent.GetComponent<RectTransform>(), Input.mousePosition, uiCamera, out anchoredPosition);
        transform.localPosition = anchoredPosition;
    }

    private void HideToolTip()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Both static wrappers use _instance directly and skip the Instance null log, so they need
    /// Awake to have run first.
    /// </summary>
    public static void ShowToolTipStatic(string tooltip)
    {
        _instance.ShowToolTip(tooltip);
    }
    public static void HideToolTipStatic()
    {
        _instance.HideToolTip();
    }
}
