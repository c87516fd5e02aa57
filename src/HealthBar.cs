/*
 * Drives an enemy health slider and a row of status and immunity icons. The slider is set through
 * SetMaxHealth and SetHealth. The icon row rebuilds from the lists handed in by reference, so both
 * setters must run before RefreshStatusDisplay. Each refresh destroys the old icons and clones the
 * two hidden placeholders, spacing the clones along x.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    public Slider slider;

    [SerializeField] private Image StatusPlaceholder;
    [SerializeField] private Image ImmunityPlaceholder;
    private List<Image> StatusImages = new List<Image>();

    private List<StatusEffect> statusEffects;
    private List<string> _immunities;

    public void SetMaxHealth(float health)
    {
        slider.maxValue = health;
        slider.value = health;
    }

    public void SetHealth(float health)
    {
        slider.value = health;
    }

    /// <summary>
    /// The list is stored, not copied, so later changes the owner makes to it appear on the next
    /// refresh.
    /// </summary>
    public void SetStatusEffectList(List<StatusEffect> statusEffects)
    {
        this.statusEffects = statusEffects;
    }

    public void SetImmunities(List<string> immunities)
    {
        _immunities = immunities;
    }

    public void RefreshStatusDisplay()
    {
        foreach (Image img in StatusImages)
        {
            Destroy(img.gameObject);
        }
        StatusImages.Clear();

        int count = statusEffects.Count + _immunities.Count;
        // With three icons the offset is -(2×0.30 + 1×0.25)/2 = -0.425, placing icons at -0.425,
        // -0.1 and 0.225. With one icon it is 0.
        float center = -((count - 1) * 0.30f + (count-2<0?0:count-2) * 0.25f) / 2;

        foreach (StatusEffect se in statusEffects)
        {
            // A name with no entry in the lookup keeps the placeholder's own sprite.
            Image img = Instantiate(StatusPlaceholder.gameObject, StatusPlaceholder.transform.parent).GetComponent<Image>();
            Sprite sprite;
            if (ElementAssetHolder.Instance.StatusEffectSprites.TryGetValue(se.name, out sprite))
            {
                img.sprite = sprite;
            }
            // Clones copy the placeholder's local position, so this shifts each icon relative to
            // the placeholder.
            img.transform.localPosition += new Vector3(center, 0, 0);
            img.gameObject.SetActive(true);
            StatusImages.Add(img);
            center += 0.325f;
        }

        foreach (string name in _immunities)
        {
            Image img = Instantiate(ImmunityPlaceholder.gameObject, ImmunityPlaceholder.transform.parent).GetComponent<Image>();
            Sprite sprite;
            if (ElementAssetHolder.Instance.StatusEffectSprites.TryGetValue(name, out sprite))
            {
                img.sprite = sprite;
            }
            img.transform.localPosition += new Vector3(center, 0, 0);
            img.gameObject.SetActive(true);
            StatusImages.Add(img);
            center += 0.325f;
        }
    }
}
