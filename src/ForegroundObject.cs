using UnityEngine;

/**
 * Handles random drawing of foreground objects (darker spirites that do not get lit)
 */
public class ForegroundObject : MonoBehaviour
{
    private static GrabBag grabbag;
    
    public float randomRadius;
    public SpriteRenderer spriteRenderer;
    public Sprite[] randomSprites;
    
    private void Awake()
    {
        // The bag is static and shared, sized by the first object's sprite count; other objects
        // should use arrays at least that long.
        if (grabbag == null) 
            grabbag = new GrabBag(randomSprites.Length);
    }

    private void OnEnable()
    {
        Draw();
    }

    public void Draw()
    {
        spriteRenderer.transform.localPosition = Random.insideUnitCircle * randomRadius;
        spriteRenderer.sprite = randomSprites[grabbag.Grab()];
    }
}
