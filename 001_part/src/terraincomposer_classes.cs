using System.Collections.Generic;
using UnityEngine;

public partial class terraincomposer_save : MonoBehaviour
{
	public List<prelayer_class> prelayers = new List<prelayer_class>();
	public List<filter_class> filter = new List<filter_class>();
	public List<subfilter_class> subfilter = new List<subfilter_class>();
	public List<raw_file_class> raw_files = new List<raw_file_class>();
	public List<terrain_class> terrains = new List<terrain_class>();
	public terraincomposer_save script_base;
	public settings_class settings = new settings_class();

	/// <summary>
	/// Removes raw_files[index]. Every file_index entry that pointed at it becomes -1, the empty slot
	/// that the loader drops, and those above it go down by one.
	/// </summary>
	public void erase_raw_file(int index){
		raw_files.RemoveAt(index);
		List<raw_class> raws = new List<raw_class>();
		foreach (filter_class filter1 in filter) raws.Add(filter1.raw);
		foreach (subfilter_class subfilter1 in subfilter) raws.Add(subfilter1.raw);
		foreach (raw_class raw in raws){
			for (int i = 0; i < raw.file_index.Count; i++){
				if (raw.file_index[i] == index) raw.file_index[i] = -1;
				else if (raw.file_index[i] > index) raw.file_index[i]--;
			}
		}
	}

	public void erase_filter(int number, prefilter_class prefilter){
		prefilter.filter_index.RemoveAt(number);
	}

	public void erase_subfilter(int number, presubfilter_class presubfilter){
		presubfilter.subfilter_index.RemoveAt(number);
	}

	/// <summary>
	/// The index in terrains of the tile at tile_x, tile_z, or -1 where there is none.
	/// </summary>
	public int search_tile(int tile_x, int tile_z){
		for (int i = 0; i < terrains.Count; i++){
			if (terrains[i].tile_x == tile_x && terrains[i].tile_z == tile_z) return i;
		}
		return -1;
	}
}

[System.Serializable]
public class settings_class {
	public Material mesh_material;
}

[System.Serializable]
public class area_class {
	public bool active;
	public Rect area_old;
}

[System.Serializable]
public class prelayer_class {
	public List<layer_class> layer = new List<layer_class>();
	public area_class prearea = new area_class();
}

[System.Serializable]
public class layer_class {
	public prefilter_class prefilter = new prefilter_class();
}

[System.Serializable]
public class prefilter_class {
	public List<int> filter_index = new List<int>();
}

[System.Serializable]
public class presubfilter_class {
	public List<int> subfilter_index = new List<int>();
}

[System.Serializable]
public class filter_class {
	public condition_type_enum type;
	public raw_class raw = new raw_class();
	public presubfilter_class presubfilter = new presubfilter_class();
}

[System.Serializable]
public class subfilter_class {
	public condition_type_enum type;
	public raw_class raw = new raw_class();
}

[System.Serializable]
public class raw_class {
	public List<int> file_index = new List<int>();
	// The size in world units of one sample of the file, when the file spans the area.
	public Vector2 sample_size;

	public void set_raw_auto_scale(terrain_class preterrain1, Rect area, List<raw_file_class> raw_files, int raw_number){
		raw_file_class raw_file = raw_files[file_index[raw_number]];
		sample_size = new Vector2(area.width / (raw_file.resolution.x - 1), area.height / (raw_file.resolution.y - 1));
	}
}

[System.Serializable]
public class raw_file_class {
	public string file;
	public bool loaded;
	public byte[] bytes;
	public Vector2 resolution;

	public bool exists(){
		return System.IO.File.Exists(file);
	}
}

[System.Serializable]
public class terrain_class {
	public Terrain terrain;
	public string name;
	public int index;
	public float tile_x;
	public float tile_z;
	public neighbor_class neighbor = new neighbor_class();
	public area_class prearea = new area_class();
}

[System.Serializable]
public class neighbor_class {
	public int left = -1;
	public int right = -1;
	public int top = -1;
	public int bottom = -1;
	public int top_left = -1;
	public int top_right = -1;
	public int bottom_left = -1;
	public int bottom_right = -1;
	public int self = -1;
}

[System.Serializable]
public class vertex_class {
	public Vector3[] vertices;
}

[System.Serializable]
public class normal_class {
	public Vector3 normal;
	public Vector4 tangent;
}
