#pragma warning disable 0219
using System;
using UnityEngine;
using System.Collections.Generic;

/// @cond TK2D_HIDDEN
namespace tk2dRuntime.TileMap
{
	public static class RenderMeshBuilder
	{
		// Builds render meshes for individual chunks
		// A chunk is the smallest visible / cullable grouping
		// skipPrefabs is used when building meshes in the editor
		public static void BuildForChunk(tk2dTileMap tileMap, SpriteChunk chunk, ColorChunk colorChunk, bool useColor, bool skipPrefabs, int baseX, int baseY)
		{
			List<Vector3> vlist = new List<Vector3>();
			List<Color> clist = new List<Color>();
			List<Vector2> uvlist = new List<Vector2>();

			int[] rawSpriteIds = chunk.spriteIds; 
			Vector3 tileSize = tileMap.data.tileSize;
			int numSprites = tileMap.SpriteCollectionInst.spriteDefinitions.Length;
			UnityEngine.Object[] prefabs = tileMap.data.tilePrefabs;
			// Every vertex gets tintColor when no interpolated colors are used. It is clearColor
			// only when useColor is set and a ColorChannel exists.
			Color32 tintColor = (useColor && tileMap.ColorChannel != null) ? tileMap.ColorChannel.clearColor : Color.white;
			
			// This is evaluated after tintColor, so a chunk without color data can still be tinted
			// with clearColor.
			if (colorChunk == null || colorChunk.colors.Length == 0) {
				useColor = false;	
			}

			// main iteration is y - x only works for orthogonal atm.
			int xIterBegin, xIterEnd, xIterStep, yIterBegin, yIterEnd, yIterStep;
			BuilderUtil.GetLoopOrder(tileMap.data.sortMethod, 
				tileMap.partitionSizeX, tileMap.partitionSizeY, 
				out xIterBegin, out xIterEnd, out xIterStep, 			
				out yIterBegin, out yIterEnd, out yIterStep);

			float xOffsetTable;
			float yOffsetTable;
			tileMap.data.GetTileOffset(out xOffsetTable, out yOffsetTable);

			// Build index buffer for submesh per material
			List<int>[] indicesPerMaterial = new List<int>[tileMap.SpriteCollectionInst.materials.Length];
			for (int i = 0; i < indicesPerMaterial.Length; ++i)
				indicesPerMaterial[i] = new List<int>();

			// Colors sit on tile corners, so each row holds one more entry than there are tiles.
			// With partitionSizeX = 32, a row has 33 colors.
			int colorRowDim = tileMap.partitionSizeX + 1;
			
			// The loops test with != because GetLoopOrder may give a negative step. Vertex order,
			// and with it draw order, follows sortMethod.
			for (int y = yIterBegin; y != yIterEnd; y += yIterStep) 
			{
				float xOffset = ((baseY + y) & 1) * xOffsetTable;
				
				for (int x = xIterBegin; x != xIterEnd; x += xIterStep)
				{
					int spriteId = rawSpriteIds[y * tileMap.partitionSizeX + x];

					Vector3 pos = new Vector3(tileSize.x * (x + xOffset), tileSize.y * y, 0);
					
					if (spriteId < 0 || spriteId >= numSprites)
						continue;
					if (skipPrefabs && prefabs[spriteId] != null)
						continue; // don't render tiles which are going to be replaced by prefabs

					// Add tile

					tk2dSpriteDefinition def = tileMap.SpriteCollectionInst.spriteDefinitions[spriteId];
					int vstart = vlist.Count;
					
					// iterate over tile vertices
					for (int i = 0; i < def.positions.Length; ++i)
					{
						if (useColor)
						{
							// We compute colors for this tile's vertices by interpolating color values from the color chunk.
							// We do this by computing the tile-relative location (from 0,0 to 1,1) of the vertex and interpolating.
							
							Color c0 = colorChunk.colors[y * colorRowDim + x];
							Color c1 = colorChunk.colors[y * colorRowDim + x + 1];
							Color c2 = colorChunk.colors[(y + 1) * colorRowDim + x];
							Color c3 = colorChunk.colors[(y + 1) * colorRowDim + (x + 1)];

							Vector3 offset = (def.positions[i] - def.untrimmedBoundsData[0]) + (tileMap.data.tileSize * 0.5f); // offset from tile 0,0
							
							// u and v are clamped to 0..1, so vertices outside the tile take edge
							// colors. With u = 0.5 and v = 0, the result is halfway between c0 and
							// c1.
							float u = Mathf.Clamp01(offset.x / tileMap.data.tileSize.x), 
								v = Mathf.Clamp01(offset.y / tileMap.data.tileSize.y);						
							
							Color newColor = Color.Lerp(Color.Lerp(c0, c1, u), Color.Lerp(c2, c3, u), v);														
							clist.Add(newColor);
						}
						else
						{
							clist.Add(tintColor);
						}
						vlist.Add(pos + def.positions[i]);
						uvlist.Add(def.uvs[i]);
					}

					// Fill indices according to material
					List<int> alist = indicesPerMaterial[def.materialId];
					for (int i = 0; i < def.indices.Length; ++i)
						alist.Add(vstart + def.indices[i]);
				}
			}

			if (chunk.mesh == null)
				chunk.mesh = tileMap.GetOrCreateMesh();

			chunk.mesh.vertices = vlist.ToArray();
			chunk.mesh.uv = uvlist.ToArray();
			chunk.mesh.colors = clist.ToArray();

			// Build sub-meshes and build material array to assign to renderer
			Material[] srcMaterials = tileMap.SpriteCollectionInst.materials;
			List<Material> mats = new List<Material>();
			int materialIndex = 0;
			int tmpSubmeshCount = 0;
			// Only materials with triangles get a submesh. Both this loop and the SetTriangles
			// loop skip empty lists in the same order, so submesh i matches material i.
			foreach (List<int> alist in indicesPerMaterial)
			{
				if (alist.Count > 0)
				{
					mats.Add(srcMaterials[materialIndex]);
					++tmpSubmeshCount;
				}
				++materialIndex;
			}

			// With no triangles at all, subMeshCount and the renderer's materials are left as they
			// were.
			if (tmpSubmeshCount > 0)
			{
				chunk.mesh.subMeshCount = tmpSubmeshCount;
				chunk.gameObject.renderer.materials = mats.ToArray();
				
				tmpSubmeshCount = 0;
				foreach (List<int> alist in indicesPerMaterial)
				{
					if (alist.Count > 0)
					{
						chunk.mesh.SetTriangles(alist.ToArray(), tmpSubmeshCount);
						++tmpSubmeshCount;
					}
				}
			}

			chunk.mesh.RecalculateBounds();
			if (tileMap.serializeRenderData)
				chunk.mesh.RecalculateNormals();

			// double buffer mesh
			MeshFilter meshFilter = chunk.gameObject.GetComponent<MeshFilter>();
			meshFilter.sharedMesh = chunk.mesh;
		}

		public static void Build(tk2dTileMap tileMap, bool editMode, bool forceBuild)
		{
			// In edit mode, tiles with prefabs are rendered as well. In play mode they are left
			// out.
			bool skipPrefabs = editMode ? false : true;
			bool rebuildMeshesOnly = !forceBuild;

			int numLayers = tileMap.data.NumLayers;
			for (int layerId = 0; layerId < numLayers; ++layerId)
			{
				Layer layer = tileMap.Layers[layerId];
				if (layer.IsEmpty) continue;

				LayerInfo layerInfo = tileMap.data.Layers[layerId];
				bool useColor = !tileMap.ColorChannel.IsEmpty && tileMap.data.Layers[layerId].useColor;

				for (int cy = 0; cy < layer.numRows; ++cy)
				{
					int chunkY = cy * layer.divY;
					for (int cx = 0; cx < layer.numColumns; ++cx)
					{
						int chunkX = cx * layer.divX;
						SpriteChunk chunk = layer.GetChunk(cx, cy);
						ColorChunk colorChunk = tileMap.ColorChannel.GetChunk(cx, cy);
						// A dirty color chunk forces a rebuild even when the sprite chunk is
						// clean.
						bool allowIncremental = colorChunk != null && colorChunk.Dirty;

						if (rebuildMeshesOnly && !allowIncremental && !chunk.Dirty) continue; // no rebuild required

						// clear the mesh, anyway
						if (chunk.mesh != null)
							chunk.mesh.Clear();

						if (chunk.IsEmpty) continue;

						// In edit mode, build all chunks, playmode builds only layers
						// that don't skip mesh generation
						if (editMode || (!editMode && !layerInfo.skipMeshGeneration))
							BuildForChunk(tileMap, chunk, colorChunk, useColor, skipPrefabs, chunkX, chunkY);

							// Because this is only called in editor and play mode init or quit
							// don't need to double buffer here.
						if (chunk.mesh != null)
							tileMap.TouchMesh(chunk.mesh);
					}
				}
			}
		}
	}
}
/// @endcond
