/*
 * Three zoom options, none, zoomIn and zoomOut, numbered 0 to 2 by default.
 */
using UnityEngine;
public enum ZoomType {
    none,
    zoomIn,
    zoomOut,
}
