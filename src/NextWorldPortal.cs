/*
 * Deactivates itself at Start and caches SaveEquipment. When a layer 3 collider enters, equipment
 * is saved first and then the named scene replaces all loaded scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

//disable in hierarchy, ProgressionEventSystem will invoke first
public class NextWorldPortal : MonoBehaviour
{
    [SerializeField] private string _nextSceneName;
    private SaveEquipment saveEquipment;

    void Start()
    {
        gameObject.SetActive(false);
        saveEquipment = SaveEquipment.Instance;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 3)
        {
            saveEquipment.Save();
            SceneManager.LoadScene(_nextSceneName, LoadSceneMode.Single);
        }
    }
}
