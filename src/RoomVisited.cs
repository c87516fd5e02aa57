using UnityEngine;

public class RoomVisited : MonoBehaviour
{
    public bool visited;
    public SpriteRenderer mapMarker;
    public Color visitedColor;
    public GameObject portal;
    public void SetVisited()
    {
        visited = true;
        if (mapMarker != null)
        {
            mapMarker.color = visitedColor;
        }
    }
}
