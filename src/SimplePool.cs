using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps despawned copies of prefabs and hands them out again instead of making new ones.
/// </summary>
public static class SimplePool
{
    static Dictionary<GameObject, Stack<GameObject>> _despawned = new Dictionary<GameObject, Stack<GameObject>>();
    static Dictionary<GameObject, GameObject> _prefabOfCopy = new Dictionary<GameObject, GameObject>();

    /// <summary>
    /// The copy comes back active, so its OnEnable replays. forceNew makes a new copy even when a
    /// despawned one waits; callers leave it false.
    /// </summary>
    public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation, bool forceNew = false)
    {
        Stack<GameObject> despawned;
        if (!forceNew && _despawned.TryGetValue(prefab, out despawned))
        {
            while (despawned.Count > 0)
            {
                GameObject copy = despawned.Pop();
                // Copies destroyed with their scene while despawned are dropped.
                if (!copy) continue;

                copy.transform.position = position;
                copy.transform.rotation = rotation;
                copy.SetActive(true);
                return copy;
            }
        }

        GameObject newCopy = Object.Instantiate(prefab, position, rotation);
        _prefabOfCopy[newCopy] = prefab;
        return newCopy;
    }

    /// <summary>
    /// An object that did not come from the pool is only deactivated.
    /// </summary>
    public static void Despawn(GameObject copy)
    {
        copy.SetActive(false);

        GameObject prefab;
        if (!_prefabOfCopy.TryGetValue(copy, out prefab)) return;

        Stack<GameObject> despawned;
        if (!_despawned.TryGetValue(prefab, out despawned))
            _despawned[prefab] = despawned = new Stack<GameObject>();
        despawned.Push(copy);
    }
}
