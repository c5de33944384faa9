/*
 * Snapshots the local position, rotation, scale and color on Awake and puts them back each time
 * the component is disabled. It also stops any rigidbody, so the object returns to its first
 * state.
 */
using UnityEngine;

public class ResetTransform : MonoBehaviour
{
    private Vector3 localPosition;
    private Quaternion localRotation;
    private Vector3 localScale;
    private Color color;
    
    private void Awake()
    {
        localPosition = transform.localPosition;
        localRotation = transform.localRotation;
        localScale = transform.localScale;
        
        var spriteRenderer = GetComponent<SpriteRenderer>();
        
        // A SpriteRenderer's color comes first; a generic Renderer is used only when its material
        // has a _Color property, and otherwise color stays at its default.
        if (spriteRenderer != null) color = spriteRenderer.color;
        else
        {
            var renderer = GetComponent<Renderer>();
            if (renderer != null && renderer.material.HasProperty("_Color"))
                color = renderer.material.color;
        }
    }

    private void OnDisable()
    {
        transform.localPosition = localPosition;
        transform.localRotation = localRotation;
        transform.localScale = localScale;
    
        var rb = GetComponent<Rigidbody>();

        // A 3D Rigidbody is checked first, and a Rigidbody2D is handled only when no 3D one
        // exists; zero velocity plus Sleep clears leftover motion.
        if (rb != null)
        {
            rb.velocity = Vector3.zero;
            rb.Sleep();
        }
        else
        {
            var rb2D = GetComponent<Rigidbody2D>();
            if (rb2D != null)
            {
                rb2D.velocity = Vector2.zero;
                rb2D.Sleep();
            }
        }
        
        var spriteRenderer = GetComponent<SpriteRenderer>();

        // Restores color with the same renderer choice as Awake, so a default color is never
        // written.
        if (spriteRenderer != null) spriteRenderer.color = color;
        else
        {
            var renderer = GetComponent<Renderer>();
            if (renderer != null && renderer.material.HasProperty("_Color"))
                renderer.material.color = color;
        }
    }
}
