using System.Collections.Generic;
using UnityEngine;

public class NamedTarget : MonoBehaviour
{
    public string myName;
    public Camera referenceCamera;
    public bool isInWorldSpace;

    public static Dictionary<string, NamedTarget> namedTargets = new Dictionary<string, NamedTarget>();

    private void Awake()
    {
        // The first object registered under a name wins, and later duplicates are ignored. The
        // static dictionary outlives scenes, so an entry destroyed with its scene is replaced.
        if (!namedTargets.TryGetValue(myName, out NamedTarget registered) || !registered)
        {
            namedTargets[myName] = this;
        }
    }
}
