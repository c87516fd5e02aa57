/*
 * Holds an id and a description text field, with no behavior of its own.
 */
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;

public class Tutorial : MonoBehaviour
{
    private int id;
    [SerializeField] private TextMeshProUGUI description;
}
