/*
 * Serializable pairing of a WorldInfo with the list of Blueprint entries it holds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public struct World {
	public WorldInfo                          worldInfo;
	public List<Blueprint>                  blueprints;
}
