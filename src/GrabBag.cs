using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws indices 0..count-1 at random without repeats; when all are drawn a new round starts.
/// </summary>
public class GrabBag
{
    int _count;
    List<int> _left = new List<int>();

    public GrabBag(int count)
    {
        _count = count;
    }

    public int Grab()
    {
        if (_left.Count == 0)
        {
            for (int i = 0; i < _count; i++)
                _left.Add(i);
        }

        int pick = Random.Range(0, _left.Count);
        int index = _left[pick];
        _left.RemoveAt(pick);
        return index;
    }
}
