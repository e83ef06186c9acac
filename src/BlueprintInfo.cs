/*
 * Serializable metadata structs. One holds a blueprint's timestamps as long values plus its author
 * and text fields; the other holds a world pack's modification time.
 */
using System;
using UnityEngine;

[Serializable]
public struct BlueprintInfo {
    public long created;
    public long lastModified;
    public string author;
    public string title;
    public string description;
    public string message;
}

[Serializable]
public struct WorldPackInfo {
    public long modified;
}
