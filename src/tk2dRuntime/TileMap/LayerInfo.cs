/*
 * Holds serializable per-layer tile map settings: ColliderBuilder skips a layer whose
 * generateCollider is false, and RenderMeshBuilder reads useColor and skipMeshGeneration.
 */
using UnityEngine;

/// @cond TK2D_HIDDEN
namespace tk2dRuntime.TileMap
{
	[System.Serializable]
	public class LayerInfo
	{
		public LayerInfo()
		{
			unityLayer = 0;
			z = 0.1f;
			useColor = true;
			generateCollider = true;
			skipMeshGeneration = false;
		}

		public string name = null;
		public int hash = 0;
		
		public bool useColor = true;
		public bool generateCollider = true;

		public int unityLayer = 0;
		public float z = 0.1f;
		public bool skipMeshGeneration = false;
	}
}
/// @endcond
