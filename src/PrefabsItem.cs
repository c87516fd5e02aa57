/*
 * World pickup for an Item. SpawnItem instantiates the ItemAssets prefab at height 1.5, binds the
 * item and its price label, and Start detaches the shadow and begins an endless bob. DropItem
 * spawns a pickup near a transform, or, while the static isCarpet flag is set, sells the item to
 * the shared Cash instead. DestroySelf is the way to remove a pickup together with its detached
 * shadow.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using Random = UnityEngine.Random;

public class PrefabsItem : MonoBehaviour {
    
    private Item item;
    private SpriteRenderer spriteRenderer;
    public GameObject shadowObject;

    [SerializeField] private GameObject price;
    [SerializeField] private TextMeshProUGUI text;
    /// <summary>
    /// Static, so one value applies to every pickup at once; DropItem checks it.
    /// </summary>
    public static bool isCarpet;
    
    /// <summary>
    /// Shared by all pickups and assigned in Start, so the selling branch of DropItem needs at
    /// least one pickup to have started.
    /// </summary>
    private static Cash cash;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        
    }

    private void Start()
    {
        // Detached so the shadow stays put while the item bobs; this is why DestroySelf destroys
        // it separately.
        shadowObject.transform.parent = null;
        cash = FindObjectOfType<Cash>();
        StartCoroutine(Sine());
    }


    public static PrefabsItem SpawnItem(Vector3 position, Item item, bool isActivePrice = false) {
        Transform transform = Instantiate(ItemAssets.Instance.prefabItem, position, Quaternion.identity);
        // Height is forced to 1.5, the same base that Sine bobs around.
        transform.position = new Vector3(transform.position.x,1.5f, transform.position.z);
        
        PrefabsItem itemWorld = transform.GetComponent<PrefabsItem>();
        itemWorld.SetItem(item);

        // Only false is applied; with true the price object keeps whatever active state it has in
        // the prefab.
        if (!isActivePrice)
        {
            itemWorld.SetActivePrice(isActivePrice);
        }
        
        return itemWorld;
    }


    public static PrefabsItem DropItem(Transform positionPlayer, Item item) 
    {
        // Worked offset: a circle point of (1, -0.5) gives (1.5, 1.5, 0) added to the player
        // position; SpawnItem then resets y to 1.5.
        Vector2 randomDirection = Random.insideUnitCircle * 2f;
        Vector3 randomVelocity = new Vector3(0.5f + randomDirection.x, 1.5f, 0.5f + randomDirection.y);
        Vector3 position = positionPlayer.position + randomVelocity;

        // When selling, no pickup is created and null comes back, so callers must handle a null
        // result.
        if (isCarpet)
        {
            cash.AddCoinsWithSelling(item.GetPriceToSell());
            return null;
        }
        
        return SpawnItem(position, item);
    }

    public void SetItem(Item item) {
        this.item = item;
        spriteRenderer.sprite = item.GetSprite();
        text.text = item.GetPrice().ToString();
    }

    public Item GetItem() {
        return item;
    }

    public void SetActivePrice(bool isActivePrice)
    {
        price.SetActive(isActivePrice);
    }
    
    private IEnumerator Sine() 
    {
        shadowObject.transform.parent = null;
        var startingYPos = 1.5f;
 
        // Each half tween lasts 2.5 s, so y swings between 1.15 and 1.85 on a 5 s cycle for as
        // long as the coroutine runs.
        while (true)
        {
            LeanTween.value(0.35f, -0.35f, 2.5f).setOnUpdate(
                (float val) =>
                {
                    // The tween is not stopped when the object is deactivated, so the callback
                    // moves the item only while it is active in the hierarchy.
                    if (gameObject.activeInHierarchy)
                    {
                        transform.position = new Vector3(transform.position.x, startingYPos + val, transform.position.z);
                    }
                }).
                setEaseInOutSine();
            yield return new WaitForSeconds(2.5f);
            
            LeanTween.value(-0.35f, 0.35f, 2.5f).setOnUpdate(
                (float val) => {
                    if (gameObject.activeInHierarchy)
                    {
                        transform.position = new Vector3(transform.position.x, startingYPos + val, transform.position.z);
                    }
                }).
                setEaseInOutSine();
            yield return new WaitForSeconds(2.5f);
        }
    }

    public void DestroySelf()
    {
        Destroy(shadowObject);
        Destroy(gameObject);
    }
}
