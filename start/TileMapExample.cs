using System.Collections.Generic;
using System.IO;
using UnityEngine;
using tk2dRuntime.TileMap;

// The `tilemap` example: reads a grid ('#' a tile with a box collider, '.' none; first line the top
// row), builds a tk2dTileMap from it and prints each chunk's render and collider mesh sizes.
public static class TileMapExample
{
	public static void Run(TextReader input, TextWriter output)
	{
		List<string> rows = new List<string>();
		int width = 0;
		for (string line = input.ReadLine(); line != null; line = input.ReadLine())
		{
			line = line.TrimEnd();
			if (line.Length == 0)
				continue;
			rows.Add(line);
			width = System.Math.Max(width, line.Length);
		}

		tk2dSpriteDefinition def = new tk2dSpriteDefinition();
		def.positions = new Vector3[] { new Vector3(-0.5f, -0.5f, 0), new Vector3(0.5f, -0.5f, 0), new Vector3(-0.5f, 0.5f, 0), new Vector3(0.5f, 0.5f, 0) };
		def.uvs = new Vector2[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
		def.indices = new int[] { 0, 2, 1, 2, 3, 1 };
		def.untrimmedBoundsData = new Vector3[] { Vector3.zero, Vector3.one };
		def.colliderType = tk2dSpriteDefinition.ColliderType.Box;
		def.colliderVertices = new Vector3[] { Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f) };

		tk2dTileMap map = new GameObject("TileMap").AddComponent<tk2dTileMap>();
		map.data = new tk2dTileMapData();
		map.data.tilePrefabs = new Object[1];
		map.SpriteCollectionInst = new tk2dSpriteCollectionData();
		map.SpriteCollectionInst.spriteDefinitions = new tk2dSpriteDefinition[] { def };
		map.SpriteCollectionInst.materials = new Material[] { new Material() };
		Layer layer = new Layer(width, rows.Count, map.partitionSizeX, map.partitionSizeY);
		map.Layers = new Layer[] { layer };
		for (int r = 0; r < rows.Count; ++r)
			for (int x = 0; x < rows[r].Length; ++x)
				if (rows[r][x] == '#')
					layer.SetTile(x, rows.Count - 1 - r, 0);

		map.Build();

		for (int cy = 0; cy < layer.numRows; ++cy)
		{
			for (int cx = 0; cx < layer.numColumns; ++cx)
			{
				SpriteChunk chunk = layer.GetChunk(cx, cy);
				output.WriteLine("chunk " + cx + "," + cy + ": render " + Vertices(chunk.mesh) + " vertices " + Triangles(chunk.mesh)
					+ " triangles, collider " + Vertices(chunk.colliderMesh) + " vertices " + Triangles(chunk.colliderMesh) + " triangles");
			}
		}
	}

	static int Vertices(Mesh mesh)
	{
		return mesh == null ? 0 : mesh.vertices.Length;
	}

	static int Triangles(Mesh mesh)
	{
		int n = 0;
		for (int i = 0; mesh != null && i < mesh.subMeshCount; ++i)
			n += mesh.GetTriangles(i).Length / 3;
		return n;
	}
}
