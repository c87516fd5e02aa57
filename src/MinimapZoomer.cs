/*
 * Enlarges the minimap while M is held and restores it on release. Holding M doubles the camera's
 * orthographic size from 40 to 80, so it shows twice the width, and grows the display from 400 to
 * 1200. In both states the anchored offset equals half the size plus 25.
 */
using UnityEngine;

public class MinimapZoomer : MonoBehaviour
{
    Camera _mapCamera;
    [SerializeField] private RectTransform _mapDisplay;
    // Start is called before the first frame update
    void Start()
    {
        _mapCamera = GetComponent<Camera>();
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.M))
        {
            _mapCamera.orthographicSize = 80;
            _mapDisplay.sizeDelta = new Vector2(1200, 1200);
            _mapDisplay.anchoredPosition = new Vector2(-625, -625);
        }

        if(Input.GetKeyUp(KeyCode.M))
        {
            _mapCamera.orthographicSize = 40;
            _mapDisplay.sizeDelta = new Vector2(400, 400);
            _mapDisplay.anchoredPosition = new Vector2(-225, -225);
        }
    }
} 
