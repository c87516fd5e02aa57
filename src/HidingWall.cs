/*
 * Fades a wall to see-through while Hide is called every physics step, and fades it back
 * otherwise. Hide only sets a flag that the next FixedUpdate consumes and clears, so a wall stays
 * faded only while Hide keeps being called. The solid mesh and a transparent child mesh are
 * swapped depending on the opacity.
 */
using UnityEngine;

public class HidingWall : MonoBehaviour
{
    [SerializeField] private float fadeSpeed;
    private bool hidden;
    private MeshRenderer originalMeshRenderer;
    private MeshRenderer transparentMeshRenderer;
    // Start is called before the first frame update
    void Start()
    {
        originalMeshRenderer = GetComponent<MeshRenderer>();
        transparentMeshRenderer = transform.GetChild(0).GetComponent<MeshRenderer>();
        transparentMeshRenderer.material.SetFloat("_Opacity", 1);
    }

    public void Hide()
    {
        hidden = true;
    }

    private void FixedUpdate()
    {
        if (hidden)
        {
            originalMeshRenderer.enabled = false;
            transparentMeshRenderer.enabled = true;
            // Mathf.Lerp moves a fixed fraction toward 0.25. From 1 with fadeSpeed 0.1, opacity
            // becomes 0.925.
            transparentMeshRenderer.material.SetFloat("_Opacity", Mathf.Lerp(transparentMeshRenderer.material.GetFloat("_Opacity"), 0.25f, fadeSpeed));
            hidden = false;
            return;
        }
        float opacity = transparentMeshRenderer.material.GetFloat("_Opacity");
        // Opacity fades back toward 1, and the solid mesh is swapped back in once it reaches 0.95.
        if(opacity < 0.95f)
            transparentMeshRenderer.material.SetFloat("_Opacity", Mathf.Lerp(opacity, 1, fadeSpeed));
        else
        {
            originalMeshRenderer.enabled = true;
            transparentMeshRenderer.enabled = false;
        }
        
    }
}
