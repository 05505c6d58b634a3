/*
 * Loads and checks the raw heightmap files used by the filters and subfilters of every prelayer
 * and layer, and declares the enums those filters and layers use. load_raw_heightmaps walks the
 * prelayers, their layers and each layer's prefilter indices into the shared filter list. For raw
 * heightmap filters it reads and checks their files here. Both raw heightmap and image filters
 * then pass their subfilters to load_raw_subfilter, which applies the same checks. Missing files,
 * files of the wrong size and -1 file entries are dropped, and a filter or subfilter left with no
 * files is erased.
 */
using UnityEngine;

public partial class terraincomposer_save : MonoBehaviour
{
/// <summary>
/// The loops change the lists they walk. Each removal is followed by stepping the loop index back,
/// so the element that slid into the freed slot is visited next.
/// </summary>
public void load_raw_heightmaps (){
	filter_class filter;
	ulong byteLength = 0;
	ulong filterLength = 0;
	
	    for(int p=0; p<prelayers.Count;p++){
		    for(int r=0; r<prelayers[p].layer.Count;r++){
			    for(int z1=0; z1<prelayers[p].layer[r].prefilter.filter_index.Count; z1++){
				    // filter_index holds positions in this.filter, not the filters themselves.
				    filter = this.filter[prelayers[p].layer[r].prefilter.filter_index[z1]];
				    if(filter.type == condition_type_enum.RawHeightmap){
							for(int z=0; z<filter.raw.file_index.Count;z++){
								if(filter.raw.file_index[z] > -1){
							        // A raw_files entry can be shared. Once loaded is true its
							        // bytes are kept, and later references to it skip the disk
							        // read.
							        if(raw_files[filter.raw.file_index[z]].loaded == false){
								        // A file that no longer exists is erased from this script,
								        // and also from script_base when that is set; then the
								        // reference is dropped.
								        if(raw_files[filter.raw.file_index[z]].exists() == false){
											if(script_base != null) script_base.erase_raw_file(filter.raw.file_index[z]);
											erase_raw_file(filter.raw.file_index[z]);
									        filter.raw.file_index.RemoveAt(z);
											z--;
											// Removing the last file leaves the filter empty, so
											// it is erased from the prefilter and z1 is stepped
											// back to revisit that index.
											if(filter.raw.file_index.Count == 0){
												erase_filter(z1, prelayers[p].layer[r].prefilter);
												z1--;
											}
											continue;
										}
										raw_files[filter.raw.file_index[z]].bytes = System.IO.File.ReadAllBytes(raw_files[filter.raw.file_index[z]].file);
										
										byteLength = (ulong)raw_files[filter.raw.file_index[z]].bytes.Length;
										// The expected size is two bytes per sample, so a 513 by
										// 513 heightmap needs 513*513*2 = 526338 bytes. Both
										// factors are cast to ulong, so the product is computed in
										// 64-bit unsigned arithmetic.
										filterLength = (ulong)raw_files[filter.raw.file_index[z]].resolution.x * (ulong)raw_files[filter.raw.file_index[z]].resolution.y*2;
										
										if(byteLength == filterLength){
											raw_files[filter.raw.file_index[z]].loaded = true;
										}else if(byteLength != filterLength){
											// The reported actual resolution assumes a square
											// file: 132098 bytes gives Sqrt(66049) = 257, shown as
											// 257x257.
											Debug.Log("Prelayer"+p+" -> Layer"+r+ " -> Filter"+z+"\nThe Raw Heightmap file '"+raw_files[filter.raw.file_index[z]].file+ "' has a lower resolution than selected. Please check the File size. It should be X*Y*2 = "+raw_files[filter.raw.file_index[z]].resolution.x+"*"+raw_files[filter.raw.file_index[z]].resolution.y+"*2 = "+(raw_files[filter.raw.file_index[z]].resolution.x * raw_files[filter.raw.file_index[z]].resolution.y*2)+" Bytes ("+raw_files[filter.raw.file_index[z]].resolution.x+"*"+raw_files[filter.raw.file_index[z]].resolution.y+" resolution). But the File size is "+raw_files[filter.raw.file_index[z]].bytes.Length+" Bytes ("+Mathf.Round(Mathf.Sqrt(raw_files[filter.raw.file_index[z]].bytes.Length/2))+"x"+Mathf.Round(Mathf.Sqrt(raw_files[filter.raw.file_index[z]].bytes.Length/2))+" resolution).");
											erase_raw_file(filter.raw.file_index[z]);
									        filter.raw.file_index.RemoveAt(z);
											z--;
											if(filter.raw.file_index.Count == 0){
												erase_filter(z1, prelayers[p].layer[r].prefilter);
												z1--;
											}
											continue;
										}
									}
									// Runs both for files that were already loaded and for ones
									// just checked. When prelayer 0's area is inactive, the first
									// terrain's previous area sets the scale; otherwise the
									// current prelayer's previous area does.
									if(p == 0 && prelayers[0].prearea.active == false) filter.raw.set_raw_auto_scale(terrains[0], terrains[0].prearea.area_old, raw_files, z);
									else filter.raw.set_raw_auto_scale(terrains[0], prelayers[p].prearea.area_old, raw_files, z);
								}else{
									// An index of -1 has no file behind it, so the entry is
									// removed without erasing any raw file.
									filter.raw.file_index.RemoveAt(z);
									z--;
									if(filter.raw.file_index.Count == 0){
										erase_filter(z1, prelayers[p].layer[r].prefilter);
										z1--;
									}
								}
							}

							// Subfilters of a raw heightmap filter are processed after the
							// filter's own files.
							load_raw_subfilter(filter,p,r);
				    }else if(filter.type == condition_type_enum.Image){
							// Image filters load no raw files themselves, but their subfilters may
							// still be raw heightmaps.
							load_raw_subfilter(filter,p,r);
					}
			    }
		    }
	    }
}


/// <summary>
/// Works the same way as load_raw_heightmaps, but for one filter's subfilters. count_prelayer1 and
/// count_layer1 serve only the log message and the choice of area for auto scaling. An emptied
/// subfilter is erased from the filter's presubfilter, and r is stepped back to revisit that index.
/// </summary>
public void load_raw_subfilter(filter_class filter1, int count_prelayer1, int count_layer1){
	subfilter_class subfilter;
	ulong byteLength = 0;
	ulong filterLength = 0;
	
	 for(int r=0; r<filter1.presubfilter.subfilter_index.Count; r++){
		subfilter = this.subfilter[filter1.presubfilter.subfilter_index[r]];
	    if(subfilter.type == condition_type_enum.RawHeightmap){
				for(int z=0; z<subfilter.raw.file_index.Count;z++){
					if(subfilter.raw.file_index[z] > -1){
				        if(raw_files[subfilter.raw.file_index[z]].loaded == false){
					        if(raw_files[subfilter.raw.file_index[z]].exists() == false){
								if(script_base != null) script_base.erase_raw_file(subfilter.raw.file_index[z]);
								erase_raw_file(subfilter.raw.file_index[z]);
						        subfilter.raw.file_index.RemoveAt(z);
								z--;
								if(subfilter.raw.file_index.Count == 0){
									erase_subfilter(r, filter1.presubfilter);
									r--;
								}
								continue;
							}
							raw_files[subfilter.raw.file_index[z]].bytes = System.IO.File.ReadAllBytes(raw_files[subfilter.raw.file_index[z]].file);
							
							byteLength = (ulong)raw_files[subfilter.raw.file_index[z]].bytes.Length;
							filterLength = (ulong)raw_files[subfilter.raw.file_index[z]].resolution.x * (ulong)raw_files[subfilter.raw.file_index[z]].resolution.y*2;
							
							if(byteLength == filterLength){
								raw_files[subfilter.raw.file_index[z]].loaded = true;
							}else if(byteLength != filterLength){
								Debug.Log("Prelayer"+count_prelayer1+" -> Layer"+count_layer1+ " -> subfilter"+z+"\nThe Raw Heightmap file '"+raw_files[subfilter.raw.file_index[z]].file+ "' has a lower resolution than selected. Please check the File size. It should be X*Y*2 = "+raw_files[subfilter.raw.file_index[z]].resolution.x+"*"+raw_files[subfilter.raw.file_index[z]].resolution.y+"*2 = "+(raw_files[subfilter.raw.file_index[z]].resolution.x * raw_files[subfilter.raw.file_index[z]].resolution.y*2)+" Bytes ("+raw_files[subfilter.raw.file_index[z]].resolution.x+"*"+raw_files[subfilter.raw.file_index[z]].resolution.y+" resolution). But the File size is "+raw_files[subfilter.raw.file_index[z]].bytes.Length+" Bytes ("+Mathf.Round(Mathf.Sqrt(raw_files[subfilter.raw.file_index[z]].bytes.Length/2))+"x"+Mathf.Round(Mathf.Sqrt(raw_files[subfilter.raw.file_index[z]].bytes.Length/2))+" resolution).");
								erase_raw_file(subfilter.raw.file_index[z]);
						        subfilter.raw.file_index.RemoveAt(z);
								z--;
								if(subfilter.raw.file_index.Count == 0){
									erase_subfilter(r, filter1.presubfilter);
									r--;
								}
								continue;
							}
						}
						
						// Same area choice as for filters, keyed on the prelayer index passed in.
						if(count_prelayer1 == 0 && prelayers[0].prearea.active == false) subfilter.raw.set_raw_auto_scale(terrains[0], terrains[0].prearea.area_old, raw_files, z);
						else subfilter.raw.set_raw_auto_scale(terrains[0], prelayers[count_prelayer1].prearea.area_old, raw_files, z);
					}else{
						subfilter.raw.file_index.RemoveAt(z);
						z--;
						if(subfilter.raw.file_index.Count == 0){
							erase_subfilter(r, filter1.presubfilter);
							r--;
						}
					}
				}
		}
	 }
}


}

/// <summary>
/// Enum members carry explicit values because Unity serializes enums as integers. Changing a value
/// changes how saved data is read back.
/// </summary>
[System.Serializable]
public enum change_mode_enum {
	filter = 0,
	layer = 1
}

[System.Serializable]
public enum condition_output_enum {
	add = 0,
	subtract = 1,
	change = 2,
	multiply = 3,
	divide = 4,
	difference = 5,
	average = 6,
	max = 7,
	min = 8
}

[System.Serializable]
public enum condition_select_output {
	normal = 0,
	stretch = 1
}

/// <summary>
/// RawHeightmap and Image are the two types load_raw_heightmaps acts on; it skips filters of every
/// other type.
/// </summary>
[System.Serializable]
public enum condition_type_enum {
	Height = 0,
	Steepness = 1,
	Direction = 2,
	Image = 3,
	Random = 4,
	RandomRange = 5,
	Always = 6,
	Current = 7,
	MaxCount = 8,
	RawHeightmap = 9,
	Splatmap = 10,
	RayCast = 11
}

[System.Serializable]
public enum curve_type_enum {
	Normal = 0,
	Random = 1,
	Perlin = 2
}

[System.Serializable]
public enum device2_type_enum {
	Sin = 0,
	Cos = 1
}

[System.Serializable]
public enum distance_level_enum {
	This = 0,
	Layer = 1,
	LayerLevel = 2,
	Global = 3
}

[System.Serializable]
public enum distance_mode_enum {
	Radius = 0,
	Square = 1
}

[System.Serializable]
public enum export_mode_enum {
	Image = 0,
	Raw = 1
}

[System.Serializable]
public enum filter_devices_enum {
	Standard = 0,
	Math = 1
}

[System.Serializable]
public enum image_mode_enum {
	Terrain = 0,
	MultiTerrain = 1,
	Area = 2
}

[System.Serializable]
public enum image_output_enum {
	add = 0,
	subtract = 1,
	change = 2,
	multiply = 3,
	divide = 4,
	difference = 5,
	average = 6,
	max = 7,
	min = 8,
	content = 9
}

[System.Serializable]
public enum layer_output_enum {
	heightmap = 0,
	color = 1,
	splat = 2,
	tree = 3,
	grass = 4,
	/// <summary>
	/// The @ prefix lets the C# keyword object be used as a member name.
	/// </summary>
	@object = 5
}

[System.Serializable]
public enum list_condition_enum {
	Terrain = 0,
	Random = 1
}

[System.Serializable]
public enum map_type_enum {
	Aerial = 0,
	AerialWithLabels = 1,
	Road = 2
}

[System.Serializable]
public enum mix_mode_enum {
	Group = 0,
	Single = 1
}

[System.Serializable]
public enum object_mode_enum {
	SinglePlacement = 0,
	LinePlacement = 1
}

[System.Serializable]
public enum raw_mode_enum {
	Windows = 0,
	Mac = 1
}

[System.Serializable]
public enum raycast_mode_enum {
	Hit = 0,
	Height = 1
}

[System.Serializable]
public enum resolution_mode_enum {
	Automatic = 0,
	Heightmap = 1,
	Splatmap = 2,
	Tree = 3,
	Detailmap = 4,
	Object = 5,
	Units = 6,
	Custom = 7,
	Colormap = 8
}

[System.Serializable]
public enum rotation_mode_enum {
	Local = 0,
	World = 1
}

[System.Serializable]
public enum select_mode_enum {
	free = 0,
	select = 1
}

[System.Serializable]
public enum smooth_method_enum {
	lerp = 0,
	smoothstep = 1,
	clamp = 2
}

[System.Serializable]
public enum subfilter_mode_enum {
	strength = 0,
	smooth = 1,
	lerp = 2
}

[System.Serializable]
public enum subfilter_output_enum {
	max = 0,
	min = 1,
	average = 2,
	add = 3,
	subtract = 4
}
