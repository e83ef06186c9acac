using System;

/// <summary>
/// Settings of one world; world 0 is the custom world, whose levels open in the builder.
/// </summary>
[Serializable]
public struct WorldInfo
{
    public bool isCustomWorld;
}
