/*
 * Serializable pack of WorldPackInfo plus a list of World structs, each carrying blueprints.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public struct WorldPack {
    public WorldPackInfo           worldPackInfo;
    public List<World>                 worlds;
}
