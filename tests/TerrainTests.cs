/*
 * Calls terraincomposer_save directly on a new component for each test. The areas covered are
 * load_raw_heightmaps, which removes bad raw files and renumbers the indices that filters and
 * subfilters hold; convert_terrain_to_mesh; calc_normal and its left-border variant; and
 * set_terrains_neighbor with search_tile. Raw files go in the temp folder. The Tile helper adds
 * each terrain to save.terrains, so its position in that list becomes its index.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// terraincomposer_save's raw heightmaps, mesh, normals and tile neighbours.
public class TerrainTests
{
	terraincomposer_save save = new GameObject("Terrain").AddComponent<terraincomposer_save>();

	raw_file_class Raw(string name, int bytes)
	{
		string path = Path.Combine(Path.GetTempPath(), "tc_" + name + ".raw");
		File.Delete(path);
		// A byte count of 0 leaves no file at all. At 3 × 3 resolution, 18 bytes is two bytes per
		// sample, so 10 bytes is too short.
		if (bytes > 0) File.WriteAllBytes(path, new byte[bytes]);
		raw_file_class raw = new raw_file_class();
		raw.file = path;
		raw.resolution = new Vector2(3, 3);
		return raw;
	}

	filter_class Filter(params int[] files)
	{
		filter_class filter = new filter_class();
		filter.type = condition_type_enum.RawHeightmap;
		filter.raw.file_index.AddRange(files);
		return filter;
	}

	[Fact]
	public void RawHeightmapsKeepGoodFilesAndDropMissingOrWrongSizedOnes()
	{
		raw_file_class large = Raw("large", 4097 * 4097 * 2);
		large.resolution = new Vector2(4097, 4097);
		save.raw_files.AddRange(new[] { Raw("good", 18), Raw("missing", 0), Raw("short", 10), large });
		// Filter 0 refers to files 3, 0 and −1, and filter 1 only to the missing file 1. After
		// loading, the missing and short files are gone. Index 3 becomes 1 and −1 is dropped,
		// which gives {1, 0}. Filter 1 is removed from the layer, and the subfilter pointing at
		// the short file is cleared.
		save.filter.Add(Filter(3, 0, -1));
		save.filter.Add(Filter(1));
		subfilter_class sub = new subfilter_class();
		sub.type = condition_type_enum.RawHeightmap;
		sub.raw.file_index.Add(2);
		save.subfilter.Add(sub);
		save.filter[0].presubfilter.subfilter_index.Add(0);
		prelayer_class prelayer = new prelayer_class();
		prelayer.prearea.active = true;
		prelayer.prearea.area_old = new Rect(0, 0, 100, 60);
		prelayer.layer.Add(new layer_class());
		prelayer.layer[0].prefilter.filter_index.AddRange(new[] { 0, 1 });
		save.prelayers.Add(prelayer);
		save.terrains.Add(new terrain_class());

		save.load_raw_heightmaps();
		File.Delete(large.file);

		Assert.Equal(new[] { "tc_good.raw", "tc_large.raw" }, save.raw_files.ConvertAll(raw => Path.GetFileName(raw.file)));
		Assert.True(save.raw_files.TrueForAll(raw => raw.loaded));
		Assert.Equal(new List<int> { 0 }, prelayer.layer[0].prefilter.filter_index);
		Assert.Equal(new List<int> { 1, 0 }, save.filter[0].raw.file_index);
		Assert.Empty(save.filter[0].presubfilter.subfilter_index);
		// The expected sample_size of (50, 30) is area_old's 100 × 60 halved.
		Assert.Equal(new Vector2(50, 30), save.filter[0].raw.sample_size);
	}

	/// <summary>
	/// Size (size, 50, size × 2) gives the default tile 20 × 50 × 40.
	/// </summary>
	terrain_class Tile(float tile_x, float tile_z, int resolution = 3, float size = 20)
	{
		terrain_class tile = new terrain_class();
		tile.name = "Tile" + tile_x + "_" + tile_z;
		tile.tile_x = tile_x;
		tile.tile_z = tile_z;
		tile.terrain = new GameObject(tile.name).AddComponent<Terrain>();
		tile.terrain.terrainData = new TerrainData();
		tile.terrain.terrainData.heightmapResolution = resolution;
		tile.terrain.terrainData.size = new Vector3(size, 50, size * 2);
		save.terrains.Add(tile);
		return tile;
	}

	[Fact]
	public void TerrainBecomesAChildMeshOfItsHeightmap()
	{
		terrain_class tile = Tile(0, 0);
		tile.terrain.transform.position = new Vector3(10, 0, 20);
		tile.terrain.terrainData.SetHeights(0, 0, new float[,] { { 0, 0, 0 }, { 0, 0.5f, 0 }, { 0, 0, 1 } });
		save.settings.mesh_material = new Material();
		GameObject parent = new GameObject("Meshes");

		// Vertex i is sample row i / 3, column i % 3. Vertex 4 at height 0.5 maps to (1·20/2,
		// 0.5·50, 1·40/2) = (10, 25, 20). The vertices are local, and the child object carries the
		// terrain's position.
		Mesh mesh = save.convert_terrain_to_mesh(tile, parent);

		Assert.Equal(9, mesh.vertices.Length);
		Assert.Equal(new Vector3(10, 25, 20), mesh.vertices[4]);
		Assert.Equal(new Vector3(20, 50, 40), mesh.vertices[8]);
		Assert.Equal(new Vector2(0.5f, 1), mesh.uv[7]);
		// There are two triangles per cell, so the four cells give 24 indices.
		Assert.Equal(new[] { 1, 0, 3, 1, 3, 4, 2, 1, 4, 2, 4, 5 }, mesh.triangles[0..12]);
		Assert.Equal(new[] { 5, 4, 7, 5, 7, 8 }, mesh.triangles[18..24]);
		Transform child = parent.transform.FindChild(tile.name);
		Assert.Same(mesh, child.GetComponent<MeshFilter>().mesh);
		Assert.Same(save.settings.mesh_material, child.GetComponent<MeshRenderer>().material);
		Assert.Equal(new Vector3(10, 0, 20), child.position);

		// A tile with no Terrain gives null. A 257 heightmap gives one vertex per sample, 66049 in
		// all.
		Assert.Null(save.convert_terrain_to_mesh(new terrain_class(), parent));
		Assert.Equal(257 * 257, save.convert_terrain_to_mesh(Tile(1, 0, 257), parent).vertices.Length);
	}

	// A plane rising 0.5 a unit along x, over two tiles side by side, 10 units a sample.
	static vertex_class Plane(float offset_x)
	{
		vertex_class vertex = new vertex_class();
		vertex.vertices = new Vector3[9];
		// The x coordinate is (i % 3) × 10, y is (offset_x + x) × 0.5 and z is (i / 3) × 10. Tile
		// 1 uses offset 20, so it carries on the slope of tile 0.
		for (int i = 0; i < 9; i++) vertex.vertices[i] = new Vector3(i % 3 * 10, (offset_x + i % 3 * 10) * 0.5f, i / 3 * 10);
		return vertex;
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.Equal(expected.x, actual.x, 4);
		Assert.Equal(expected.y, actual.y, 4);
		Assert.Equal(expected.z, actual.z, 4);
	}

	[Fact]
	public void NormalsAverageTheirNeighboursAcrossTileEdgesAndSkipMissingTiles()
	{
		List<vertex_class> vertex = new List<vertex_class> { Plane(0), Plane(20) };
		// A surface y = 0.5x has the normal (−0.5, 1, 0), normalized.
		Vector3 plane_normal = new Vector3(-0.5f, 1, 0).normalized;
		Vector4 tangent = new Vector4(-10, 10, 0, -10).normalized;

		normal_class inner = save.calc_normal(10, vertex[1], 4, 3);
		Near(plane_normal, inner.normal);
		Assert.Equal(tangent, inner.tangent);

		terrain_class tile = new terrain_class();
		tile.index = 1;
		tile.neighbor.left = 0;
		// With tile 0 as its left neighbour, the border vertex 3 gets the same normal and tangent
		// as an inner vertex.
		normal_class left = save.calc_normal_border_left(tile, 10, vertex, 1, 3, new Vector3(20, 50, 20));
		Near(plane_normal, left.normal);
		Assert.Equal(tangent, left.tangent);

		// Without a left neighbour the normal is unchanged, but the tangent becomes (−10, 5, 0,
		// −10) normalized.
		tile.neighbor.left = -1;
		normal_class alone = save.calc_normal_border_left(tile, 10, vertex, 1, 3, new Vector3(20, 50, 20));
		Near(plane_normal, alone.normal);
		Assert.Equal(new Vector4(-10, 5, 0, -10).normalized, alone.tangent);
	}

	[Fact]
	public void EachTileFindsItsEightNeighboursAndItself()
	{
		// A 2 × 2 grid. The expected arrays are ordered left, top, right, bottom, bottom_right,
		// bottom_left, top_right, top_left, self, and −1 means no tile.
		Tile(0, 0);
		Tile(1, 0);
		Tile(0, 1);
		Tile(1, 1);

		save.set_terrains_neighbor();

		neighbor_class first = save.terrains[0].neighbor, last = save.terrains[3].neighbor;
		// Tile (0, 0) has tile (1, 0), index 1, to its right and tile (0, 1), index 2, below it.
		// Here a larger tile_z counts as bottom.
		Assert.Equal(new[] { -1, -1, 1, 2, 3, -1, -1, -1, 0 }, new[] { first.left, first.top, first.right, first.bottom, first.bottom_right, first.bottom_left, first.top_right, first.top_left, first.self });
		Assert.Equal(new[] { 2, 1, -1, -1, -1, -1, -1, 0, 3 }, new[] { last.left, last.top, last.right, last.bottom, last.bottom_right, last.bottom_left, last.top_right, last.top_left, last.self });
		Assert.Equal(3, save.terrains[3].index);
		// Position (2, 0) is outside the grid, so search_tile gives −1.
		Assert.Equal(-1, save.search_tile(2, 0));
	}
}
