#pragma warning disable 0219
using UnityEngine;
using System.Collections.Generic;

/// @cond TK2D_HIDDEN
namespace tk2dRuntime.TileMap
{
	public static class ColliderBuilder
	{
		/// <summary>
		/// Layers skip collider building when they are empty or their LayerInfo has
		/// generateCollider off. Without forceBuild, only chunks marked Dirty are rebuilt.
		/// </summary>
		public static void Build(tk2dTileMap tileMap, bool forceBuild)
		{
			bool rebuildCollidersOnly = !forceBuild;

			int numLayers = tileMap.Layers.Length;
			for (int layerIdx = 0; layerIdx < numLayers; ++layerIdx)
			{
				Layer layer = tileMap.Layers[layerIdx];
				if (layer.IsEmpty || !tileMap.data.Layers[layerIdx].generateCollider) continue;

				for (int cy = 0; cy < layer.numRows; ++cy)
				{
					int chunkY = cy * layer.divY;
					for (int cx = 0; cx < layer.numColumns; ++cx)
					{
						int chunkX = cx * layer.divX;
						SpriteChunk chunk = layer.GetChunk(cx, cy);

						if (rebuildCollidersOnly && !chunk.Dirty) continue;
						if (chunk.IsEmpty) continue;

						BuildForChunk(tileMap, chunk, chunkX, chunkY);
					}
				}
			}
		}

		// Builds the collider for a single SpriteChunk
		public static void BuildForChunk(tk2dTileMap tileMap, SpriteChunk chunk, int baseX, int baseY)
		{
			// No colliders involved
			Vector3[] meshVertices = new Vector3[0];
			int[] meshIndices = new int[0];

			BuildLocalMeshForChunk(tileMap, chunk, baseX, baseY, ref meshVertices, ref meshIndices);
			
			// Short circuit to stop extra rebuilding
			if (meshIndices.Length > 3 * 2)
			{
				meshVertices = WeldVertices(meshVertices, ref meshIndices);
				// face welding is not actually necessary, but it cuts down the triangle count in most cases
				// so is a good idea to do it, anyway. This does not remove all faces, just the ones which are
				// directly repeated and opposite.
				// There may be a more efficient way to do this by keeping track of the bottom layer, which
				// when built, will already have all front faces welded. This is only needed for forceBuild.	
				meshIndices = RemoveDuplicateFaces(meshIndices);
			}

			if (meshVertices.Length > 0)
			{
				// delete it first, as this might have been shared, in which case it won't actually be freed until later
				// which is no good as we're reusing it...conveniently, this allows global states to be preserved
				if (chunk.colliderMesh != null)
				{
					Object.DestroyImmediate(chunk.colliderMesh);
					chunk.colliderMesh = null;
				}

				if (chunk.meshCollider == null)
				{
					chunk.meshCollider = chunk.gameObject.GetComponent<MeshCollider>();
					if (chunk.meshCollider == null)
						chunk.meshCollider = chunk.gameObject.AddComponent<MeshCollider>();
				}

				chunk.colliderMesh = tileMap.GetOrCreateMesh();

				chunk.colliderMesh.vertices = meshVertices;
				chunk.colliderMesh.triangles = meshIndices;
				chunk.colliderMesh.RecalculateBounds();
				if (tileMap.serializeRenderData)
					chunk.mesh.RecalculateNormals();
				
				chunk.meshCollider.sharedMesh = chunk.colliderMesh;
			}
			else
			{
				// destroy any existing colliders if they exist, as there are no triangles
				chunk.DestroyColliderData(tileMap);
			}
		}
		
		/// <summary>
		/// Vertices are in chunk-local space. A tile whose prefab slot is set adds no collider,
		/// because the prefab replaces it.
		/// </summary>
		static void BuildLocalMeshForChunk(tk2dTileMap tileMap, SpriteChunk chunk, int baseX, int baseY, 
			ref Vector3[] vertices, ref int[] indices)
		{
			List<Vector3> vlist = new List<Vector3>();
			List<int> ilist = new List<int>();

			int[] spriteIds = chunk.spriteIds;
			Vector3 tileSize = tileMap.data.tileSize;
			int numSprites = tileMap.SpriteCollectionInst.spriteDefinitions.Length;
			Object[] prefabs = tileMap.data.tilePrefabs;
			float xOffsetTable;
			float yOffsetTable;
			tileMap.data.GetTileOffset(out xOffsetTable, out yOffsetTable);
			
			for (int y = 0; y < tileMap.partitionSizeY; ++y)
			{
				// Odd absolute rows shift right by xOffsetTable tiles. For example, row baseY+y =
				// 5 gives xOffset = xOffsetTable, and row 4 gives 0.
				float xOffset = ((baseY + y) & 1) * xOffsetTable;

				for (int x = 0; x < tileMap.partitionSizeX; ++x)
				{
					// spriteIds is row-major with a stride of partitionSizeX. Ids outside
					// 0..numSprites-1 mean there is no tile.
					int spriteId = spriteIds[y * tileMap.partitionSizeX + x];

					Vector3 pos = new Vector3(tileSize.x * (x + xOffset), tileSize.y * y, 0);

					if (spriteId < 0 || spriteId >= numSprites)
						continue;
					if (prefabs[spriteId] != null)
						continue; // don't render tiles which are going to be replaced by prefabs

					// Add collider
					tk2dSpriteDefinition def = tileMap.SpriteCollectionInst.spriteDefinitions[spriteId];
					int vstart = vlist.Count;
					if (def.colliderType == tk2dSpriteDefinition.ColliderType.Box)
					{
						// colliderVertices[0] is the box centre and [1] its half size. Corner
						// index bits are: 1 = max z, 2 = max x, 4 = max y.
						Vector3 v0 = def.colliderVertices[0] + pos;
						Vector3 size = def.colliderVertices[1];
						Vector3 mn = v0 - size;
						Vector3 mx = v0 + size;
						vlist.Add(new Vector3(mn.x, mn.y, mn.z));
						vlist.Add(new Vector3(mn.x, mn.y, mx.z));
						vlist.Add(new Vector3(mx.x, mn.y, mn.z));
						vlist.Add(new Vector3(mx.x, mn.y, mx.z));
						vlist.Add(new Vector3(mn.x, mx.y, mn.z));
						vlist.Add(new Vector3(mn.x, mx.y, mx.z));
						vlist.Add(new Vector3(mx.x, mx.y, mn.z));
						vlist.Add(new Vector3(mx.x, mx.y, mx.z));

						// this doesn't seem to be dominant on iphone, unlike the equivalent in sprites
						int[] bi = new int[] {
							2, 1, 0, 3, 1, 2, // bottom
							4, 5, 6, 6, 5, 7, // top
							6, 7, 3, 6, 3, 2,
							1, 5, 4, 0, 1, 4
						};
						// These 24 indices form the y-min, y-max, x-max and x-min faces. The two z
						// faces get no triangles.
						foreach (int ind in bi) {
							ilist.Add(vstart + ind);
						}
					}
					else if (def.colliderType == tk2dSpriteDefinition.ColliderType.Mesh)
					{
						for (int i = 0; i < def.colliderVertices.Length; ++i)
						{
							Vector3 v0 = def.colliderVertices[i] + pos;
							vlist.Add(v0);
						}
						foreach (int ind in def.colliderIndicesFwd)
						{
							ilist.Add(vstart + ind);
						}
					}
				}
			}
			
			vertices = vlist.ToArray();
			indices = ilist.ToArray();
		}
		
		static int CompareWeldVertices(Vector3 a, Vector3 b) {
			// Coordinates within 0.01 of each other compare equal, checked x first, then y, then
			// z. For example, (1.005, 2, 0) and (1, 2, 0) give 0.
			const float bias = 0.01f;
			float diff = a.x - b.x;
			if (Mathf.Abs(diff) > bias) {
				return (int)Mathf.Sign(diff);
			}
			diff = a.y - b.y;
			if (Mathf.Abs(diff) > bias) {
				return (int)Mathf.Sign(diff);
			}
			diff = a.z - b.z;
			if (Mathf.Abs(diff) > bias) {
				return (int)Mathf.Sign(diff);
			}
			return 0;
		}
		
		static Vector3[] WeldVertices(
			Vector3[] vertices,
			ref int[] indices)
		{
			int[] sortedIndices = new int[vertices.Length];
			for (int i = 0; i < vertices.Length; ++i) {
				sortedIndices[i] = i;
			}
			System.Array.Sort(sortedIndices, delegate(int a, int b) {
				return CompareWeldVertices(vertices[a], vertices[b]);	
			});
			List<Vector3> newVertices = new List<Vector3>();
			int[] indexUpdate = new int[vertices.Length];
			// A run of sorted neighbours is compared against its first member and merged into one
			// output vertex.
			Vector3 prev = vertices[sortedIndices[0]];
			newVertices.Add(prev);
			indexUpdate[sortedIndices[0]] = newVertices.Count-1;
			for (int i = 1; i < sortedIndices.Length; ++i) {
				Vector3 next = vertices[sortedIndices[i]];
				if (CompareWeldVertices(next, prev) != 0) {
					// not the same, add it
					prev = next;
					newVertices.Add(prev);
					indexUpdate[sortedIndices[i]] = newVertices.Count-1;
				} else {
					// the same, reference the earlier one
					// once we finish this inner loop, prev will be the earliest representative of the list
					// and newVertices.Count will have the last entry in the list
					indexUpdate[sortedIndices[i]] = newVertices.Count-1;
				}	
			}
			
			// update indices
			for (int i = 0; i < indices.Length; ++i) {
				// Indices are rewritten in place through ref, so the caller's array now refers to
				// the welded vertex list.
				indices[i] = indexUpdate[indices[i]];	
			}
			
			return newVertices.ToArray();
		}
		
		// for a 32 bit sorted 3 int key, compare function	
		static int CompareDuplicateFaces(int[] indices, int face0index, int face1index) {
			// can't remove faces until we've welded all their vertex indices, see note above
			for (int i = 0; i < 3; ++i) {
				int diff = indices[face0index + i] - indices[face1index + i];
				if (diff != 0) {
					return diff;
				}	
			}
			return 0;
		}
		
		static int[] RemoveDuplicateFaces(int[] indices) {
			// In the same way we weld vertices, we can reduce the number of faces if we identify faces
			// facing in opposite directions and throwing them both away.
			// That can happen when a 2D mesh combines faces in one dimension (where the other axis is discarded by
			// the 2D nature of tile maps). For example, the top face of a 3D box is coextensive with 
			// the bottom face of a box sitting on top of it. Because we ignore all but the x and y dimensions of the meshes,
			// this is a valid instance of duplication.
			
			int[] sortedFaceIndices = new int[indices.Length]; // sorted version of each face in good ascending order
			// Sorting each triangle's three indices makes the key independent of winding. For
			// example, (2,1,0) and (0,1,2) both become (0,1,2), so a face and its reverse match.
			for (int i = 0; i < indices.Length; i += 3) {
				// make sure to order each int face
				int[] sortedTriangleIndices = new int[] { indices[i], indices[i+1], indices[i+2] };
				System.Array.Sort(sortedTriangleIndices);
				sortedFaceIndices[i] = sortedTriangleIndices[0];
				sortedFaceIndices[i+1] = sortedTriangleIndices[1];
				sortedFaceIndices[i+2] = sortedTriangleIndices[2];
				
			}			
			
			// indexToTriangle = { 0, 3, 6, 9, 12 ... }
			int[] indexToTriangle = new int[indices.Length / 3];
			for (int i = 0, j = 0; i < indices.Length; i += 3, ++j) {
				indexToTriangle[j] = i;
			}
			
			// Sorting triangle start offsets by key places matching faces next to each other.
			System.Array.Sort(indexToTriangle, delegate(int a, int b) {
				return CompareDuplicateFaces(sortedFaceIndices, a, b);
			});
			
			List<int> indexResult = new List<int>();
			for (int i = 0; i < indexToTriangle.Length; ++i) {
				// A matching pair is dropped as a whole. If a key appears three times, the third
				// copy survives.
				if (i != indexToTriangle.Length - 1 && CompareDuplicateFaces(
					sortedFaceIndices, 
					indexToTriangle[i], 
					indexToTriangle[i+1]) == 0) {
					// drop the doubled face and skip its twin as well
					++i;
				} else {
					// include this index in the buffer
					for (int j = 0; j < 3; ++j) {
						// The kept triangle is copied from the unsorted indices, so its original
						// winding is preserved.
						indexResult.Add(
							indices[indexToTriangle[i] + j]);	
					}					
				}
			}
			return indexResult.ToArray();
		}
	}	
}
/// @endcond
