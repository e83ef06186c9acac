using UnityEngine;

/// <summary>
/// Gives the bubble its gravity scale on entering, then hides until the section resets.
/// </summary>
public class PowerItem : MonoBehaviour
{
    public float gravityScale;

    void Awake()
    {
        GetComponent<SBlock>().OnSectionReset += HandleSectionReset;
    }

    void HandleSectionReset()
    {
        gameObject.SetActive(true);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (!col.CompareTag("Bubble")) return;

        Bubble.instance.Pickup(this);
        gameObject.SetActive(false);
        Audio.Event("power_pickup");
    }
}
