using UnityEngine;

/// <summary>
/// The controller of a scene; the loader shows and hides the scene through it.
/// </summary>
public abstract class InScene : MonoBehaviour
{
    /// <summary>
    /// May return null when there is nothing to wait for.
    /// </summary>
    public abstract Coroutine SetVisibility(bool setVisible);
}
