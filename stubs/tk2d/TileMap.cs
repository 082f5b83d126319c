// A small working replacement of the 2D Toolkit tile-map classes (tk2dTileMap, tk2dTileMapData,
// tk2dSpriteDefinition, tk2dSpriteCollectionData, and Layer, SpriteChunk, ColorChannel,
// ColorChunk, BuilderUtil in tk2dRuntime.TileMap), written from the project's callers in
// src/tk2dRuntime/TileMap.
using UnityEngine;
using tk2dRuntime.TileMap;

public class tk2dTileMap : MonoBehaviour
{
	public tk2dTileMapData data;
	public tk2dSpriteCollectionData SpriteCollectionInst;
	public Layer[] Layers = new Layer[0];
	public ColorChannel ColorChannel = new ColorChannel();
	public int partitionSizeX = 32, partitionSizeY = 32;
	public bool serializeRenderData = false;

	public Mesh GetOrCreateMesh()
	{
		return new Mesh();
	}

	// The editor records touched meshes to save them with the scene; there is nothing to record here.
	public void TouchMesh(Mesh mesh)
	{
	}

	// Gives every chunk with tiles its object (MeshFilter, MeshRenderer) under the map, builds all
	// render and collider meshes, and marks the chunks clean.
	public void Build()
	{
		float z = 0;
		for (int l = 0; l < Layers.Length; ++l)
		{
			Layer layer = Layers[l];
			if (l > 0)
				z -= data.Layers[l].z; // each layer sits in front of the one below
			for (int cy = 0; cy < layer.numRows; ++cy)
			{
				for (int cx = 0; cx < layer.numColumns; ++cx)
				{
					SpriteChunk chunk = layer.GetChunk(cx, cy);
					if (chunk.IsEmpty || chunk.gameObject != null)
						continue;
					chunk.gameObject = new GameObject("Chunk " + cx + "," + cy);
					chunk.gameObject.AddComponent<MeshFilter>();
					chunk.gameObject.AddComponent<MeshRenderer>();
					chunk.gameObject.transform.parent = transform;
					chunk.gameObject.transform.localPosition = new Vector3(cx * layer.divX * data.tileSize.x, cy * layer.divY * data.tileSize.y, z);
				}
			}
		}
		RenderMeshBuilder.Build(this, false, true);
		ColliderBuilder.Build(this, true);
		foreach (Layer layer in Layers)
			foreach (SpriteChunk chunk in layer.chunks)
				chunk.Dirty = false;
		foreach (ColorChunk chunk in ColorChannel.chunks)
			chunk.Dirty = false;
	}
}

public class tk2dTileMapData
{
	// The corner where each chunk's tile loop starts, so the opposite corner is drawn last (in front).
	public enum SortMethod { BottomLeft, TopLeft, BottomRight, TopRight }

	public Vector3 tileSize = Vector3.one;
	public Object[] tilePrefabs = new Object[0]; // one slot per sprite id; null renders the sprite
	public LayerInfo[] Layers = new LayerInfo[] { new LayerInfo() };
	public SortMethod sortMethod = SortMethod.BottomLeft;

	public int NumLayers { get { return Layers.Length; } }

	// Offset of odd rows in tiles; a rectangular map has none.
	public void GetTileOffset(out float x, out float y)
	{
		x = 0;
		y = 0;
	}
}

public class tk2dSpriteDefinition
{
	public enum ColliderType { None, Box, Mesh }

	public Vector3[] positions = new Vector3[0]; // relative to the tile's origin
	public Vector2[] uvs = new Vector2[0];
	public int[] indices = new int[0];
	public int materialId = 0;
	public Vector3[] untrimmedBoundsData = new Vector3[] { Vector3.zero, Vector3.zero }; // centre, size
	public ColliderType colliderType = ColliderType.None;
	public Vector3[] colliderVertices = new Vector3[0]; // Box: centre, half size; Mesh: the vertices
	public int[] colliderIndicesFwd = new int[0];
}

public class tk2dSpriteCollectionData
{
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];
	public Material[] materials = new Material[0];
}

namespace tk2dRuntime.TileMap
{
	// A grid of tiles cut into chunks of divX x divY tiles (the map's partition size).
	public class Layer
	{
		public int divX, divY, numColumns, numRows;
		public SpriteChunk[] chunks;

		public Layer(int width, int height, int divX, int divY)
		{
			this.divX = divX;
			this.divY = divY;
			numColumns = (width + divX - 1) / divX;
			numRows = (height + divY - 1) / divY;
			chunks = new SpriteChunk[numColumns * numRows];
			for (int i = 0; i < chunks.Length; ++i)
				chunks[i] = new SpriteChunk(divX * divY);
		}

		public bool IsEmpty
		{
			get {
				foreach (SpriteChunk chunk in chunks)
					if (!chunk.IsEmpty)
						return false;
				return true;
			}
		}

		public SpriteChunk GetChunk(int cx, int cy)
		{
			return chunks[cy * numColumns + cx];
		}

		// x, y in tiles from the bottom left; a negative spriteId clears the tile.
		public void SetTile(int x, int y, int spriteId)
		{
			SpriteChunk chunk = GetChunk(x / divX, y / divY);
			chunk.spriteIds[(y % divY) * divX + x % divX] = spriteId;
			chunk.Dirty = true;
		}
	}

	public class SpriteChunk
	{
		public int[] spriteIds; // row-major, bottom row first; -1 for no tile
		public GameObject gameObject;
		public Mesh mesh, colliderMesh;
		public MeshCollider meshCollider;
		public bool Dirty;

		public SpriteChunk(int size)
		{
			spriteIds = new int[size];
			for (int i = 0; i < size; ++i)
				spriteIds[i] = -1;
		}

		public bool IsEmpty
		{
			get {
				foreach (int id in spriteIds)
					if (id >= 0)
						return false;
				return true;
			}
		}

		public void DestroyColliderData(tk2dTileMap tileMap)
		{
			if (colliderMesh != null)
				Object.DestroyImmediate(colliderMesh);
			if (meshCollider != null)
				Object.DestroyImmediate(meshCollider);
			colliderMesh = null;
			meshCollider = null;
		}
	}

	// Per-corner vertex colors, one chunk per sprite chunk; a map without colors has no chunks.
	public class ColorChannel
	{
		public Color clearColor = Color.white;
		public int numColumns;
		public ColorChunk[] chunks = new ColorChunk[0];

		public bool IsEmpty
		{
			get {
				foreach (ColorChunk chunk in chunks)
					if (chunk.colors.Length > 0)
						return false;
				return true;
			}
		}

		public ColorChunk GetChunk(int cx, int cy)
		{
			int i = cy * numColumns + cx;
			return cx < numColumns && i < chunks.Length ? chunks[i] : null;
		}
	}

	public class ColorChunk
	{
		public Color32[] colors = new Color32[0]; // (partitionSizeX + 1) x (partitionSizeY + 1), bottom row first
		public bool Dirty;
	}

	public static class BuilderUtil
	{
		public static void GetLoopOrder(tk2dTileMapData.SortMethod sortMethod, int w, int h,
			out int xBegin, out int xEnd, out int xStep, out int yBegin, out int yEnd, out int yStep)
		{
			bool right = sortMethod == tk2dTileMapData.SortMethod.BottomRight || sortMethod == tk2dTileMapData.SortMethod.TopRight;
			bool top = sortMethod == tk2dTileMapData.SortMethod.TopLeft || sortMethod == tk2dTileMapData.SortMethod.TopRight;
			xBegin = right ? w - 1 : 0;
			xEnd = right ? -1 : w;
			xStep = right ? -1 : 1;
			yBegin = top ? h - 1 : 0;
			yEnd = top ? -1 : h;
			yStep = top ? -1 : 1;
		}
	}
}
