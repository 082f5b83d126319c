/*
 * Serializable container for one int, one float and one string value.
 */
using UnityEngine;

/// @cond TK2D_HIDDEN
namespace tk2dRuntime.TileMap
{
    [System.Serializable]
    public class TileInfo
    {
        public int intVal = 0;
        public float floatVal = 0.0f;
        public string stringVal = string.Empty;
    }
}
/// @endcond
