/*
 * Scene singleton that turns the serialized key and sprite pairs into a lookup from status-effect
 * name to icon. Awake both claims the instance and fills the dictionary, so lookups through
 * Instance made before that Awake log an error and get null.
 */
using UnityEngine;
using System.Collections.Generic;

public class ElementAssetHolder : MonoBehaviour
{
    [SerializeField]
    private StringSprite[] _statusEffectSprites;
    public Dictionary<string, Sprite> StatusEffectSprites = new Dictionary<string, Sprite>();

    private static ElementAssetHolder _instance;
    public static ElementAssetHolder Instance
    {
        get
        {
            if (_instance == null)
            {
                Debug.LogError("ElementAssetHolder");
            }

            return _instance;
        }
    }
    private void Awake()
    {
        _instance = this;
        foreach(StringSprite sS in _statusEffectSprites)
        {
            // Dictionary.Add throws on a repeated key, so every key in the array must be unique.
            StatusEffectSprites.Add(sS.key, sS.value);
        }
    }

    [System.Serializable]
    private class StringSprite
    {
        public string key;
        public Sprite value;
    }
}
