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
        // static dictionary outlives scenes.
        if (!namedTargets.ContainsKey(myName))
        {
            namedTargets.Add(myName, this);
        }
    }
}
